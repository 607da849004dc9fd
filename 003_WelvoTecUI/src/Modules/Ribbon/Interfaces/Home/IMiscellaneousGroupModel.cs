/*
 * A ribbon group that exposes the theme service and a command that takes an optional theme info.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Modules.Theme.Interfaces;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces.Home;

interface IMiscellaneousGroupModel
{
    IThemeService ThemeService { get; }

    IRelayCommand<IThemeInfo?> SelectThemeCommand { get; }
}
