/*
 * Holds the plots that attached timeline items render into, as a read-only list built at
 * construction. A null sequence throws.
 */
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;
internal class TimelineItemContext : ITimelineItemContext {
	public TimelineItemContext(IEnumerable<ITimelinePlot> plots) {
		ArgumentNullException.ThrowIfNull(plots);
		Plots = plots.ToReadOnlyCollection();
	}

	public IReadOnlyList<ITimelinePlot> Plots { get; }
}
