namespace WelvoTec.UI.Modules.Timeline.Views;

/// <summary>
/// Single lengths of the timeline views.
/// </summary>
internal static class PadDimensions
{
    /// <summary>
    /// Width of the hatched edges of the selected time range; the hatch tile is 8 wide.
    /// </summary>
    public static double TimelineRangeSelectionBorderThickness => 8;
}
