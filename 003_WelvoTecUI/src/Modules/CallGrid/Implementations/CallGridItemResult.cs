using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements a class that combines the results for an item.
/// </summary>
internal class CallGridItemResult(
	CallTreeNodeRow node,
	CallInfo callInfo,
	CallTreeStatisticSpan callTreeStatistic,
	ProfilerTimeSpan elapsedChildTime,
	double exceptionThrowCount
	)
{
	/// <summary>
	/// The node that was read.
	/// </summary>
	public CallTreeNodeRow Node { get; } = node ?? throw new ArgumentNullException(nameof(node));

	/// <summary>
	/// The call info that was read.
	/// </summary>
	public CallInfo CallInfo { get; } = callInfo ?? throw new ArgumentNullException(nameof(callInfo));

	/// <summary>
	/// The call tree statistic that was read.
	/// </summary>
	public CallTreeStatisticSpan CallTreeStatistic { get; } = callTreeStatistic ?? throw new ArgumentNullException(nameof(callTreeStatistic));

	/// <summary>
	/// The elapsed child time that was read.
	/// </summary>
	public ProfilerTimeSpan ElapsedChildTime { get; } = elapsedChildTime;

	/// <summary>
	/// The exception throw count that was read.
	/// </summary>
	public double ExceptionThrowCount { get; } = exceptionThrowCount;

	/// <summary>
	/// Fills a <see cref="CallGridItem"/>.
	/// </summary>
	public void FillGridItem(CallGridItem item)
	{
		// Every field is overwritten, so refilling an item replaces its earlier statistics
		// entirely.
		ArgumentNullException.ThrowIfNull(item);

		// Exclusive time is total time minus child time; for example 50 ms total with 30 ms in
		// children gives 20 ms.
		item.TimeWithoutChildren = CallTreeStatistic.ElapsedTime - ElapsedChildTime;
		// Setting this fires OnTimeWithChildrenChanged for subclasses.
		item.TimeWithChildren = CallTreeStatistic.ElapsedTime;
		item.HitCount = CallTreeStatistic.HitCount;
		// Setting the count invalidates the item's icons, so exception icons follow the new value.
		item.ExceptionThrowCount = ExceptionThrowCount;
	}
}
