// Stand-in for ActiproSoftware's theme intent.
namespace ActiproSoftware.Windows.Themes.Generation;

public enum ThemeIntent
{
    Light,
    Dark
}
