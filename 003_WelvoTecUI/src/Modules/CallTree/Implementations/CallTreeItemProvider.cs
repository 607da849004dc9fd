using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    /// <summary>
    /// Provides call tree items.
    /// </summary>
    internal class CallTreeItemProvider : ICallTreeItemProvider
    {
        /// <inheritdoc />
        public async Task<ICallCallTreeItem[]> CreateItemsAsync(ICallTreeTree tree, long? parentNodeId, CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(tree);

            // The load context is begun before its lock is taken because LoadContext throws until
            // BeginLoadingAsync has created it. Disposal runs in reverse, so the lock is released
            // before the loading reference is ended.
            await using (await tree.BeginLoadingAsync(cancellationToken))
            using (await tree.LoadContext.LockAsync(cancellationToken))
            {
                // The tree settings are copied into locals so the database delegate captures plain
                // values and not the tree itself.
                var maxSnapshotId = tree.MaxSnapshotId;
                var timeRange = tree.TimeRange;
                var threadFilterTableName = tree.LoadContext.ThreadFilterTable.TableName;
                // ToList forces the lazy query to run inside the connection invocation, while the
                // lock is held and the transaction is still open.
                var results = await tree.LoadContext.Connection.InvokeAsync(database => GetItemResults(database, parentNodeId, maxSnapshotId, timeRange, threadFilterTableName).ToList(), cancellationToken);
                return results
                    .Select(r => new CallCallTreeItem(tree, r.Node.Id, this)
                    {
                        CallInfo = r.CallInfo,
                        TimeWithoutChildren = r.CallTreeStatistic.ElapsedTime - r.ElapsedChildTime,
                        TimeWithChildren = r.CallTreeStatistic.ElapsedTime,
                        HitCount = r.CallTreeStatistic.HitCount,
                        ExceptionThrowCount = r.ExceptionThrowCount
                    })
                    .ToArray();
            }
        }

        /// <summary>
        /// Returns a <see cref="CallGridItemResult"/> for each item at the specified parent node.
        /// </summary>
        /// <param name="database">
        /// The current context for database queries.
        /// </param>
        /// <param name="parentNodeId">
        /// The parent call tree node ID or <see langword="null"/> to get the root-level items.
        /// </param>
        /// <param name="maxSnapshotId">
        /// The maximum call tree snapshot ID, inclusive. Only method hits in snapshots with an ID less than, or equal to, this value will be included.
        /// </param>
        /// <param name="timeRange">
        /// The time range. Only method hits in this time range will be included.
        /// </param>
        /// <param name="threadFilterTableName">
        /// The name of the temporary table containing the thread IDs to include. Only method hits on these threads will be included.
        /// The name has been escaped for use in SQL.
        /// </param>
        /// <returns>
        /// An <see cref="IEnumerable{T}"/> of <see cref="CallGridItemResult"/> containing all tree items at the specified parent node.
        /// </returns>
        private static IEnumerable<CallGridItemResult> GetItemResults(ISessionDatabaseInvokeContext database, long? parentNodeId, long? maxSnapshotId, Range<PreciseTimeSpan> timeRange, string threadFilterTableName)
        {
            // Cancellation is checked before any query is built, so a cancelled load does no
            // database work.
            database.CancellationToken.ThrowIfCancellationRequested();

            var rows = database.CallTreeNodes.GetChildren(parentNodeId);
            var statisticReader = database.CreateStatisticReader(threadFilterTableName, maxSnapshotId);
            var itemReader = new CallGridItemReader(database, statisticReader);
            // The rows are not enumerated here; the caller must enumerate the result while the
            // database context is valid.
            return itemReader.GetItemStatistics(rows, timeRange);
        }
    }
}
