/*
 * Empty message that ThemeService sends after the current theme changes.
 */
namespace WelvoTec.UI.Modules.Theme.Messages;

internal class ThemeChangedMessage
{
}
