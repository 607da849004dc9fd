/*
 * Adapts the base timeline plot for the overview strip. It removes margins, border and padding,
 * moves the session-time axis to the top with no ticks and labels drawn above the series, and
 * hides every other axis.
 */
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Axes;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class OverviewPlot : TimelinePlot, IOverviewPlot
{
    public OverviewPlot(IObservable<ProfilerTimeFormat> timeFormat, ITimelineRangeService rangeService)
        : base(TimelinePlotType.Overview, timeFormat, rangeService)
    {
        Configure();
    }

    private void Configure()
    {
        PlotModel.PlotMargins = new OxyThickness(0);
        PlotModel.PlotAreaBorderThickness = new OxyThickness(0);
        PlotModel.Padding = new OxyThickness(0);

        var timeAxis = PlotModel.GetAxis(TimelineAxisKeys.SessionTime);
        timeAxis.Position = AxisPosition.Top;
        timeAxis.TickStyle = TickStyle.None;
        // With zero margins there is no room outside the plot area, so a negative distance pulls
        // the labels back over the axis line.
        timeAxis.AxisTickToLabelDistance = -13;
        timeAxis.Layer = AxisLayer.AboveSeries;
        timeAxis.FontSize = 11;

        // Only axes already present on the model at construction are hidden here.
        foreach (var axis in PlotModel.Axes)
        {
            if (axis != timeAxis)
            {
                axis.IsAxisVisible = false;
            }
        }
    }
}
