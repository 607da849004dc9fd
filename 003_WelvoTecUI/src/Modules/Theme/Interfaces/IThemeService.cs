/*
 * A settable active flag, the list of themes and an optional selected theme.
 */
namespace WelvoTec.UI.Modules.Theme.Interfaces;

internal interface IThemeService
{
  bool IsActive { get; set; }
  IList<IThemeInfo> Themes { get; }
  IThemeInfo? SelectedTheme { get; set; }
}
