/*
 * Produces the call tree for the current data state as an observable stream of asynchronously
 * built trees. Each value of the data service's Data property becomes an AsyncData factory.
 * Running it opens a read transaction, aggregates statistics over the time range and thread filter
 * to get the total profiled time and per-item maximums, and builds the tree from those values. It
 * then creates the root item inside a loading scope and expands its expensive calls. A null data
 * state yields a null tree, and a tree that fails while its root is loading is disposed before the
 * exception is rethrown.
 */
using System.Linq.Expressions;
using System.Reactive.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal class CallTreeTreeSource(
    IDataService dataService,
    ICallTreeItemProvider itemProvider,
    ITreeListItemMenuProvider itemMenuProvider,
    CallTreeTreeFactory treeFactory
)
    : TreeListTreeSource
{
    private readonly IDataService dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));

    private readonly ICallTreeItemProvider itemProvider =
        itemProvider ?? throw new ArgumentNullException(nameof(itemProvider));

    private readonly ITreeListItemMenuProvider itemMenuProvider =
        itemMenuProvider ?? throw new ArgumentNullException(nameof(itemMenuProvider));

    private readonly CallTreeTreeFactory treeFactory =
        treeFactory ?? throw new ArgumentNullException(nameof(treeFactory));


    /// <summary>
    /// Each emitted Data value gets its own AsyncData, and progress and cancellation come from
    /// whoever runs the factory.
    /// </summary>
    protected override IObservable<IAsyncData<ITreeListTree>?> CreateDataObservable() =>
        dataService
            .ObserveProperty(s => s.Data)
            .Select(dataState => AsyncData.FromFactory<ITreeListTree>(
                (progress, cancellationToken) => CreateTreeAsync(dataState, progress, cancellationToken)));


    private async Task<ITreeListTree?> CreateTreeAsync(
        IDataState? dataState,
        IProgress<IProgressInfo>? progress,
        CancellationToken cancellationToken
    )
    {
        if (dataState == null)
            return null;

        // Statistics are loaded before the try block, so a failure there leaves no tree to
        // dispose.
        var tree = await LoadTreeAsync(dataState, progress, cancellationToken);

        try
        {
            await using (await tree.BeginLoadingAsync(cancellationToken))
            {
                // A null parent node id asks for the top-level items. Only the first becomes the
                // root, and if none come back the tree is returned without a root item.
                ICallCallTreeItem? rootItem =
                    (await itemProvider.CreateItemsAsync(tree, parentNodeId: null, cancellationToken)).FirstOrDefault();

                if (rootItem != null)
                {
                    tree.RootItem = rootItem;
                    progress?.Report(ProgressInfo.Loading);
                    // Loading progress is reported before expansion, because expanding the
                    // expensive calls is the remaining work.
                    await rootItem.ExpandExpensiveCallsAsync(cancellationToken);
                }
            }

            return tree;
        }
        catch
        {
            // Any failure, including cancellation, disposes the partly built tree before the
            // original exception is rethrown.
            tree.Dispose();
            throw;
        }
    }


    private async Task<ICallTreeTree> LoadTreeAsync(
        IDataState dataState,
        IProgress<IProgressInfo>? progress,
        CancellationToken cancellationToken
    )
    {
        // One time range drives both the statistics queries and the tree, so the tree's total and
        // maximums cover the same range it shows.
        var timeRange = dataState.TimeFilter.TimeRange;
        (long? maxSnapshotId, var totalTime, var maxItemTime, var maxItemHitCount) =
            await LoadTreeDataAsync(dataState, timeRange, progress, cancellationToken);


        // Total time, menu provider, selection behavior and maximums are assigned after
        // construction, before the tree is returned to CreateTreeAsync.
        var tree = treeFactory.Invoke(dataState.Database, dataState.ThreadFilter, timeRange, maxSnapshotId);
        tree.TotalTime = totalTime;
        tree.ItemMenuProvider = itemMenuProvider;
        tree.Behaviors.Add(new CallTreeStackSelectionBehavior());
        tree.MaxItemTime = maxItemTime;
        tree.MaxItemHitCount = maxItemHitCount;
        return tree;
    }


    private async Task<TreeData> LoadTreeDataAsync(
        IDataState dataState,
        Range<PreciseTimeSpan> timeRange,
        IProgress<IProgressInfo>? progress,
        CancellationToken cancellationToken
    )
    {
        // The connection, the read transaction and the temporary thread filter table are all
        // disposed in reverse order when this method returns. Because InvokeAsync is awaited
        // first, the table still exists while GetTreeData uses its name.
        await using var connection = await dataState.Database.OpenConnectionAsync(cancellationToken);
        await using var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken);
        await using var threadFilterTable = await dataState.ThreadFilter.CreateTableAsync(connection, cancellationToken);
        string threadFilterTableName = threadFilterTable.TableName;

        return await connection.InvokeAsync(
            database => GetTreeData(database, threadFilterTableName, timeRange, progress),
            cancellationToken);
    }


    private static TreeData GetTreeData(
        ISessionDatabaseInvokeContext database,
        string threadFilterTableName,
        Range<PreciseTimeSpan> timeRange,
        IProgress<IProgressInfo>? progress
    )
    {
        // Cancellation is checked after the reader is created and after the total-time query, and
        // the aggregation walk receives the token as well.
        var statisticReader = database.CreateStatisticReader(threadFilterTableName);
        database.CancellationToken.ThrowIfCancellationRequested();

        var totalTime = statisticReader.SnapshotStatistics.GetStatistic(timeRange).ProfiledTime;
        database.CancellationToken.ThrowIfCancellationRequested();

        // Fractions from the aggregator are wrapped as Loading progress reports, and no wrapper is
        // made when there is no progress sink.
        var reportProgress = progress != null
            ? new Progress<double>(v => progress.Report(ProgressInfo.CreateLoading(v)))
            : null;

        var visitor = new CallTreeAggregator(
            database.CallTreeNodes,
            statisticReader.CallTreeStatistics,
            timeRange,
            SignificantCallTreeStatisticVisitor.GetSignificantTime(totalTime),
            reportProgress);

        // A null node id starts the walk at the top of the call tree. The maximums are read only
        // after the walk completes.
        visitor.Visit(callTreeNodeId: null, database.CancellationToken);

        return new TreeData(statisticReader.MaxSnapshotId, totalTime, visitor.Maximums.MaxItemTime,
            visitor.Maximums.MaxItemHitCount);
    }


    /// <summary>
    /// Carries the aggregation results from the database callback back to LoadTreeAsync.
    /// </summary>
    private record TreeData(
        long? MaxSnapshotId,
        ProfilerTimeSpan TotalTime,
        ProfilerTimeTuple MaxItemTime,
        double MaxItemHitCount
    );
}
