using System.Windows;

namespace WelvoTec.UI.Modules.Timeline.Views;

/// <summary>
/// Thicknesses (margins, paddings, borders) of the timeline views.
/// </summary>
internal static class BoxDimensions
{
    public static Thickness Padding0 { get; } = new(0);
    public static Thickness Margin0000 { get; } = new(0, 0, 0, 0);
    public static Thickness TimelineRangeSelectionBorderThickness { get; } = new(0);
}
