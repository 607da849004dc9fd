/*
 * Styles the exception throw-count series as a thin solid line.
 */
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using OxyPlot;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;

internal static class ExceptionItemHelper
{
    public static void InitializeExceptionThrowCountSeries(LineVisualization visualization, TimelineSeriesEventArgs<LineSeries> args)
    {
        ArgumentNullException.ThrowIfNull(visualization);
        ArgumentNullException.ThrowIfNull(args);

        var series = args.Series;

        var color = "#C62828";  // Red 800

        series.LineStyle = LineStyle.Solid;
        series.Color = OxyColor.Parse(color);
        series.StrokeThickness = 1d;
        // OxyPlot draws a series against the axis whose Key matches this value; the total
        // throw-count series use the same key, so both plot on that axis.
        series.YAxisKey = TimelineAxisKeys.ExceptionThrowCount;
    }
}
