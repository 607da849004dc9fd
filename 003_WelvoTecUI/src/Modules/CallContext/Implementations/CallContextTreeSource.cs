/*
 * Supplies the call-context grid's tree: for one call key, one row per call-tree node of that
 * call, with statistics. Each change of the data service's Data produces a new asynchronous
 * factory. The factory reads totals and node statistics inside one read transaction filtered by
 * the current threads and time range. It then builds the tree, its root items and the column
 * maximums.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextTreeSource : TreeListTreeSource
{
    /// <summary>
    /// Builds an empty grid tree for a given database.
    /// </summary>
    private readonly CallGridTreeFactory treeFactory;
    private readonly ITreeListItemMenuProvider itemMenuProvider;
    private readonly IDataService dataService;
    private readonly ICallContextOptions options;

    public CallContextTreeSource(CallGridTreeFactory treeFactory, ITreeListItemMenuProvider itemMenuProvider, IDataService dataService, ICallContextOptions options)
    {
        this.treeFactory = treeFactory ?? throw new ArgumentNullException(nameof(treeFactory));
        this.itemMenuProvider = itemMenuProvider ?? throw new ArgumentNullException(nameof(itemMenuProvider));
        this.dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        this.options = options ?? throw new ArgumentNullException(nameof(options));
    }

    protected override IObservable<IAsyncData<ITreeListTree>> CreateDataObservable()
    {
        // Each new data state is mapped to a lazily run factory, and the base class receives
        // progress and cancellation through it.
        return dataService.ObserveProperty(s => s.Data)
            .Select(dataState => AsyncData.FromFactory(
                (progress, cancellationToken) => CreateTreeAsync(
                    dataState, progress, cancellationToken)));
    }

    private async Task<ITreeListTree?> CreateTreeAsync(IDataState dataState, IProgress<IProgressInfo>? progress, CancellationToken cancellationToken)
    {
        // A null state, or data for another database than the one in the options, gives no tree
        // (null).
        if (dataState?.Database != options.Database)
        {
            return null;
        }

        var timeRange = dataState.TimeFilter.TimeRange;
        TreeData treeData;

        // The connection, read transaction and temporary thread-filter table are disposed in
        // reverse order once the data is read.
        await using (var connection = await dataState.Database.OpenConnectionAsync(cancellationToken))
        await using (var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken))
        await using (var threadFilterTable = await dataState.ThreadFilter.CreateTableAsync(connection, cancellationToken))
        {
            var threadFilterTableName = threadFilterTable.TableName;
            // Only the table name is passed in, because the table object's lifetime ends with the
            // using block.
            treeData = await connection.InvokeAsync(database => GetTreeData(
                database, threadFilterTableName, timeRange, options.CallKey),
                cancellationToken);
        }

        var tree = treeFactory(dataState.Database);
        tree.TotalTime = treeData.TotalTime;
        tree.ItemMenuProvider = itemMenuProvider;
        // Call-context rows are top level with no parent chain, so top-level indenting is turned
        // off.
        tree.IsTopLevelIndented = false;
        var maximums = new CallGridMaximums();

        // This is a deferred query, so items are created and added to maximums only when the
        // sequence is enumerated.
        var items = treeData.CallContexts.Select(callContext =>
            CreateCallContextItem(callContext, tree, maximums));

        tree.RootItem = new RootTreeListItem(
            tree, items);

        // The maximums include only the items already enumerated by the time CopyTo runs.
        maximums.CopyTo(tree);
        return tree;
    }

    /// <summary>
    /// Creates one row keyed by the node id, copies the statistics into it and updates the running
    /// column maximums.
    /// </summary>
    private static CallContextItem CreateCallContextItem(CallGridItemResult result, ICallGridTree tree, CallGridMaximums maximums)
    {
        var callContextItem = new CallContextItem(tree, result.Node.Id)
        {
            CallInfo = result.CallInfo
        };

        result.FillGridItem(callContextItem);
        maximums.AddItem(callContextItem);
        return callContextItem;
    }

    private static TreeData GetTreeData(ISessionDatabaseInvokeContext database, string threadFilterTableName,
        Range<PreciseTimeSpan> timeRange, CallKey callKey)
    {
        var statisticReader = database.CreateStatisticReader(threadFilterTableName);
        // Cancellation is checked between the costly reads, so a superseded request stops early.
        database.CancellationToken.ThrowIfCancellationRequested();

        var totalStatistic = statisticReader.SnapshotStatistics.GetStatistic(timeRange);
        // ProfiledTime over the whole time range becomes the tree's TotalTime, the base against
        // which rows are measured.
        var totalTime = totalStatistic.ProfiledTime;
        database.CancellationToken.ThrowIfCancellationRequested();

        // Every call-tree node for this call key becomes one context, read with statistics over
        // the same time range.
        var nodes = database.CallTreeNodes.GetNodes(callKey);
        var itemReader = new CallGridItemReader(database, statisticReader);
        var callContexts = itemReader.GetItemStatistics(nodes, timeRange).ToList();
        return new(totalTime, callContexts);
    }

    /// <summary>
    /// Keeps the data read inside the transaction so the tree can be built after the connection
    /// closes.
    /// </summary>
    private record TreeData(ProfilerTimeSpan TotalTime, List<CallGridItemResult> CallContexts);
}
