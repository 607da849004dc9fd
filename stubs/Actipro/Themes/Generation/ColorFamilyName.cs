// Stand-in for ActiproSoftware's colour family names.
namespace ActiproSoftware.Windows.Themes.Generation;

public enum ColorFamilyName
{
    Green
}
