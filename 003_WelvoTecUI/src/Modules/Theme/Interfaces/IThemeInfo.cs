/*
 * A theme entry with a title and a theme name.
 */
namespace WelvoTec.UI.Modules.Theme.Interfaces;

internal interface IThemeInfo
{
  string Title { get; }
  string ThemeName { get; }
}
