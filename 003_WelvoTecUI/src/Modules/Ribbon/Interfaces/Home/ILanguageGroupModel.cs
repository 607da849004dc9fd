/*
 * A ribbon group whose command takes the programming language to display.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

interface ILanguageGroupModel
{
    IRelayCommand<ProgrammingLanguage> SetDisplayLanguageCommand { get; }
}
