/*
 * The root ribbon model, which gathers the global settings and commands, the ribbon settings, the
 * application button and the home tab.
 */
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces;

interface IShellRibbonModel
{
    IGlobalSettings GlobalSettings { get; }
    IGlobalCommands GlobalCommands { get; }
    IRibbonSettings RibbonSettings { get; }
    IApplicationButtonModel ApplicationButton { get; }
    IHomeTabModel HomeTab { get; }
}
