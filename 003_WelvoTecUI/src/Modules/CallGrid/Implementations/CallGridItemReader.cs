using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements a class that reads all the data for the call grid.
/// </summary>
internal class CallGridItemReader(
	ISessionDatabaseInvokeContext database,
	IMultiStatisticReader statisticReader
	)
{
	/// <summary>
	/// Gets the <see cref="ISessionDatabaseInvokeContext"/>.
	/// </summary>
	public ISessionDatabaseInvokeContext Database { get; } = database ?? throw new ArgumentNullException(nameof(database));

	/// <summary>
	/// Gets the <see cref="IMultiStatisticReader"/>.
	/// </summary>
	public IMultiStatisticReader StatisticReader { get; } = statisticReader ?? throw new ArgumentNullException(nameof(statisticReader));

	/// <summary>
	/// Gets the <see cref="CallGridItemResult" /> for a collection of nodes.
	/// </summary>
	public IEnumerable<CallGridItemResult> GetItemStatistics(IEnumerable<CallTreeNodeRow> nodes, Range<PreciseTimeSpan> timeRange)
	{
		// The null check runs on the first enumeration, not at the call, because this method is an
		// iterator.
		ArgumentNullException.ThrowIfNull(nodes);

		foreach (var node in nodes)
		{
			// Each node reads its statistics separately, and cancellation is checked per node
			// inside GetItemStatistic.
			var r = GetItemStatistic(node, timeRange);

			// Nodes with no time, no child time and no exceptions in the range are dropped, so
			// empty rows never reach the grid.
			if (r.CallTreeStatistic != CallTreeStatisticSpan.Zero
				|| r.ElapsedChildTime != ProfilerTimeSpan.Zero
				|| r.ExceptionThrowCount != 0)
			{
				yield return r;
			}
		}
	}

	/// <summary>
	/// Gets the <see cref="CallGridItemResult" /> for a node.
	/// </summary>
	public CallGridItemResult GetItemStatistic(CallTreeNodeRow node, Range<PreciseTimeSpan> timeRange)
	{
		ArgumentNullException.ThrowIfNull(node);

		// Check if canceled

		Database.CancellationToken.ThrowIfCancellationRequested();

		// Collect statistics

		var callTreeStatistic = StatisticReader.CallTreeStatistics.GetNodeStatistic(node.Id, timeRange);
		// Child time is read separately so the caller can derive time spent in the call itself.
		var elapsedChildTime = StatisticReader.CallTreeStatistics.GetElapsedChildTime(node.Id, timeRange);
		// Throw counts come from the exception statistics, which are separate from the timing
		// statistics.
		var exceptionThrowCount = StatisticReader.CallTreeExceptionStatistics.GetNodeThrowCount(node.Id, timeRange);

		// Call info is looked up per node here, so every result carries what its row needs to be
		// built.
		return new CallGridItemResult(node, Database.CallInfos.GetCallInfo(node), callTreeStatistic, elapsedChildTime, exceptionThrowCount);
	}
}
