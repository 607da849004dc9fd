/*
 * A ribbon filter group model holding the shell regions, the thread filter service, whether a
 * thread filter can be selected, and whether its popup is open.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Shell.Interfaces;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

interface IFilterGroupModel
{
    IShellRegions ShellRegions { get; }
    IThreadFilterService ThreadFilterService { get; }

    bool CanSelectThreadFilter { get; }
    bool IsThreadFilterPopupOpen { get; set; }
}
