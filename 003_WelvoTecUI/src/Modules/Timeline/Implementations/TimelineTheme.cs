/*
 * Default colour set for the timeline plots, applied by TimelinePlot.OnApplyTheme; the Undefined
 * and Automatic values leave those colours to OxyPlot's own defaults.
 */
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal class TimelineTheme : ITimelineTheme
	{
		public OxyColor Background { get; set; } = OxyColors.Undefined;
		public OxyColor PlotAreaBorderColor { get; set; } = OxyColors.Black;

		public OxyColor AxisTitleColor { get; set; } = OxyColors.Automatic;
		public OxyColor AxisTextColor { get; set; } = OxyColors.Automatic;
		public OxyColor AxisTicklineColor { get; set; } = OxyColors.Black;
		public OxyColor AxisMinorTicklineColor { get; set; } = OxyColors.Automatic;
	}
}
