/*
 * Rebuilds the exception list tree each time the data service's Data changes. Each state becomes
 * an async-data factory. When run, the factory opens a read transaction and sums throw counts per
 * exception description within the current time range and thread filter. It then builds a flat
 * tree of SingleExceptionGridItem rows. When options are given, states for other databases yield
 * no tree, and node ids in the options limit results to those call-tree nodes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations;

class ExceptionListTreeSource(
    ExceptionGridTreeFactory treeFactory,
    ITreeListItemMenuProvider itemMenuProvider,
    IDataService dataService,
    IExceptionListOptions? options = null)
    : TreeListTreeSource
{
    private readonly ExceptionGridTreeFactory treeFactory =
        treeFactory ?? throw new ArgumentNullException(nameof(treeFactory));
    private readonly ITreeListItemMenuProvider itemMenuProvider =
        itemMenuProvider ?? throw new ArgumentNullException(nameof(itemMenuProvider));
    private readonly IDataService dataService =
        dataService ?? throw new ArgumentNullException(nameof(dataService));
    private readonly IExceptionListOptions? options = options;

    /// <summary>
    /// The query is deferred into a factory that receives progress and a cancellation token, rather
    /// than running inside Select.
    /// </summary>
    protected override IObservable<IAsyncData<ITreeListTree>> CreateDataObservable() =>
        dataService.ObserveProperty(s => s.Data)
        .Select(dataState => AsyncData.FromFactory((progress, cancellationToken) =>
            CreateTreeAsync(dataState, progress, cancellationToken)));

    private async Task<ITreeListTree?> CreateTreeAsync(IDataState? dataState, IProgress<IProgressInfo>? progress, CancellationToken cancellationToken)
    {
        // A null state, or one whose database differs from the options' database, yields a null
        // tree rather than an error.
        if (dataState == null ||
            (options != null && dataState.Database != options.Database))
            return null;

        var timeRange = dataState.TimeFilter.TimeRange;
        ExceptionResult[] exceptionResults;
        // The connection, the read transaction and the temporary thread-filter table are disposed
        // in reverse order after the query. Only the table's name enters the SQL, so the table
        // must stay alive while the query runs, and these using blocks keep it alive.
        await using (var connection = await dataState.Database.OpenConnectionAsync(cancellationToken))
        await using (var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken))
        await using (var threadFilterTable = await dataState.ThreadFilter.CreateTableAsync(connection, cancellationToken))
        {
            var threadFilterTableName = threadFilterTable.TableName;

            exceptionResults = await connection.InvokeAsync(database =>
                GetExceptionResults(database, threadFilterTableName, timeRange, options?.CallTreeNodeIds), cancellationToken);
        }

        var tree = treeFactory(dataState.Database);
        // DefaultIfEmpty makes the maximum 0 when no rows come back, instead of throwing. For
        // example, totals of 3 and 7 give 7.
        tree.MaxItemThrowCount = exceptionResults.Select(r => r.ThrowCount).DefaultIfEmpty().Max();
        tree.ItemMenuProvider = itemMenuProvider;
        tree.IsTopLevelIndented = false;

        var exceptions = exceptionResults.Select(result => CreateExceptionItem(result, tree));
        tree.RootItem = new RootTreeListItem(tree, exceptions);

        return tree;
    }

    /// <summary>
    /// Copies one query result onto a new grid item and adds its call-tree node ids to NodeIds.
    /// </summary>
    private static SingleExceptionGridItem CreateExceptionItem(ExceptionResult result, IExceptionGridTree tree)
    {
        var item = new SingleExceptionGridItem(tree)
        {
            DescriptionId = result.ExceptionDescriptionId,
            TypeInstance = result.TypeInstance,
            Message = result.Message,
            ThrowCount = result.ThrowCount,
        };
        item.NodeIds.AddRange(result.CallTreeNodeIds);
        return item;
    }

    private static ExceptionResult[] GetExceptionResults(ISessionDatabaseInvokeContext database, string threadFilterTableName,
        Range<PreciseTimeSpan> timeRange, IEnumerable<long>? callTreeNodeIds)
    {
        // With node ids, a temporary id table named SelectedCallTreeNodes is created and joined
        // below, so only those nodes are kept. Without node ids, the join text is empty and every
        // node passes. The table is disposed when the method returns.
        using var nodeTable = callTreeNodeIds != null
            ? database.CreateTemporaryIdTable("SelectedCallTreeNodes", callTreeNodeIds)
            : null;

        // The query takes distinct node, description and thread triples, keeps threads present in
        // the filter table, and joins the statistics for the time range and snapshot. It groups by
        // description, concatenating distinct node ids with commas and summing throw counts with
        // total(), which yields a float. Descriptions whose sum is 0 are dropped.
        var nodeJoin = nodeTable != null ? "inner join SelectedCallTreeNodes n on n.Id = c.CallTreeNodeId" : string.Empty;
        // language=sqlite
        var query = $@"
                with
                Statistics as ({SqlStatements.SelectCallTreeExceptionStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

                select
                    s.ExceptionDescriptionId,
                    e.Message,
                    e.TypeInstanceId,
                    group_concat(distinct s.CallTreeNodeId) as CallTreeNodeIds,
                    total(s.ThrowCount) as ThrowCount
                from
                    (select distinct CallTreeNodeId, ExceptionDescriptionId, ThreadId from CallTreeExceptionStatistics) c
                    {nodeJoin}
                    inner join {threadFilterTableName} t on t.Id = c.ThreadId
                    inner join ExceptionDescriptions e on e.Id = c.ExceptionDescriptionId
                    inner join Statistics s on s.CallTreeNodeId = c.CallTreeNodeId and s.ExceptionDescriptionId = c.ExceptionDescriptionId and s.ThreadId = c.ThreadId
                group by
                    s.ExceptionDescriptionId
                having
                    total(s.ThrowCount) <> 0";

        // The time bounds and the newest snapshot id fill @BeginTime, @EndTime and @MaxSnapshotId.
        var parameters = new
        {
            BeginTime = timeRange.Begin,
            EndTime = timeRange.End,
            MaxSnapshotId = database.Snapshots.GetMaxSnapshotId(),
        };

        return database.Connection.ExecuteQuery<ExceptionRow>(query, parameters)
            .Select(row => row.ToResult(database.Objects))
            .ToArray();
    }
    
    /// <summary>
    /// Row shape for the query's columns. ThrowCount is a double because total() returns a float.
    /// </summary>
    private class ExceptionRow
    {
        public string CallTreeNodeIds { get; set; } = string.Empty;
        public long ExceptionDescriptionId { get; set; }
        public string? Message { get; set; }
        public long? TypeInstanceId { get; set; }
        public double ThrowCount { get; set; }

        /// <summary>
        /// A null TypeInstanceId gives a null type instance; otherwise the id is looked up in the
        /// object cache. The comma list is split and parsed, so "12,40" becomes [12, 40].
        /// </summary>
        public ExceptionResult ToResult(IProfilerObjectCache objects)
        {
            return new ExceptionResult(
                ExceptionDescriptionId,
                Message,
                TypeInstanceId != null ? objects.TypeInstances[TypeInstanceId.Value] : null,
                CallTreeNodeIds.Split(',').Select(long.Parse).ToArray(),
                ThrowCount);
        }
    }

    private record ExceptionResult(
        long ExceptionDescriptionId,
        string? Message,
        ProfiledTypeInstance? TypeInstance,
        long[] CallTreeNodeIds,
        double ThrowCount);
}
