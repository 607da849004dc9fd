using System.Windows.Media;

namespace WelvoTec.UI.Modules.Timeline.Views;

/// <summary>
/// Colours of the timeline views; the plots themselves take theirs from the theme.
/// </summary>
internal static class WpfColors
{
    public static Color ToolWindowBorderValue { get; } = Color.FromRgb(0x7F, 0x7F, 0x7F);
    /// <summary>
    /// Dark, so that the white legend titles stay readable on it.
    /// </summary>
    public static Color TimelineBackgroundValue { get; } = Color.FromRgb(0x3C, 0x3C, 0x3C);
    public static Color TimelineRangeSelectionBorderValue { get; } = Color.FromRgb(0x15, 0x65, 0xC0);
    public static Color TimelineRangeSelectionBorderBackgroundValue { get; } = Color.FromRgb(0xBB, 0xDE, 0xFB);
    public static Color TimelineRangeSelectionBackgroundValue { get; } = Color.FromArgb(0x40, 0x15, 0x65, 0xC0);
}
