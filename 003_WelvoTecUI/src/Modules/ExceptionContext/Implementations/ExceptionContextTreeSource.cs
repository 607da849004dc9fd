/*
 * Supplies the exception-context tree to the grid, and rebuilds it whenever IDataService.Data
 * changes. Each change becomes an async load: CreateTreeAsync checks the state, opens a read
 * transaction with a thread filter table, and runs GetExceptionContexts to get one row per call
 * tree node that threw the chosen exception. CreateExceptionContextItem turns each row into an
 * item under a root item. The result covers only the time range and threads in the current filters
 * and only the database named in the options.
 */
using System.Reactive.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.ExceptionGrid.Implementations;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextTreeSource : TreeListTreeSource
{
    private readonly ExceptionGridTreeFactory treeFactory;
    private readonly ITreeListItemMenuProvider itemMenuProvider;
    private readonly IDataService dataService;
    private readonly IExceptionContextOptions options;

    public ExceptionContextTreeSource(ExceptionGridTreeFactory treeFactory, ITreeListItemMenuProvider itemMenuProvider, IDataService dataService, IExceptionContextOptions options)
    {
        this.treeFactory = treeFactory ?? throw new ArgumentNullException(nameof(treeFactory));
        this.itemMenuProvider = itemMenuProvider ?? throw new ArgumentNullException(nameof(itemMenuProvider));
        this.dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        this.options = options ?? throw new ArgumentNullException(nameof(options));
    }

    protected override IObservable<IAsyncData<ITreeListTree>> CreateDataObservable()
    {
        // Each new data state yields a new lazily run factory, so the tree is built when the async
        // data is requested, not when the state changes.
        return dataService.ObserveProperty(s => s.Data).Select(dataState => AsyncData.FromFactory<ITreeListTree>((progress, cancellationToken) => CreateTreeAsync(dataState, progress, cancellationToken)));
    }

    private async Task<ITreeListTree?> CreateTreeAsync(IDataState? dataState, IProgress<IProgressInfo> progress, CancellationToken cancellationToken)
    {
        // A missing data state, or one for a different database than the options name, yields no
        // tree rather than showing rows from another session.
        if (dataState is null || dataState.Database != options.Database)
            return null;

        var timeRange = dataState.TimeFilter.TimeRange;

        ExceptionContextResult[] exceptionResults;

        // The connection, the read transaction and the thread filter table are disposed in reverse
        // order once the query returns. The table name is copied first so the query can join
        // against it while it still exists.
        await using (var connection = await dataState.Database.OpenConnectionAsync(cancellationToken))
        await using (var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken))
        await using (var threadFilterTable = await dataState.ThreadFilter.CreateTableAsync(connection, cancellationToken))
        {
            var threadFilterTableName = threadFilterTable.TableName;

            exceptionResults = await connection.InvokeAsync(database => GetExceptionContexts(database, threadFilterTableName, timeRange, options.ExceptionDescriptionId), cancellationToken);
        }

        var tree = treeFactory(dataState.Database);
        // DefaultIfEmpty(0) keeps Max from throwing when no node matches; an empty result gives 0.
        // For throw counts 5, 12 and 3 the maximum is 12.
        tree.MaxItemThrowCount = exceptionResults.Select(r => r.ThrowCount).DefaultIfEmpty(0).Max();
        tree.ItemMenuProvider = itemMenuProvider;
        tree.IsTopLevelIndented = false;

        // children is a deferred Select over the result array that the root item receives.
        var children = exceptionResults.Select(result => CreateExceptionContextItem(result, tree));
        tree.RootItem = new RootTreeListItem(tree, children);

        return tree;
    }

    private static ExceptionContextItem CreateExceptionContextItem(ExceptionContextResult result, IExceptionGridTree tree)
    {
        return new ExceptionContextItem(tree, result.CallTreeNodeId)
        {
            DescriptionId = result.ExceptionDescriptionId,
            TypeInstance = result.TypeInstance,
            Message = result.Message,
            ThrowCount = result.ThrowCount,
        };
    }

    private static ExceptionContextResult[] GetExceptionContexts(ISessionDatabaseInvokeContext database, string threadFilterTableName, Range<PreciseTimeSpan> timeRange, long exceptionDescriptionId)
    {
        // The CTE gives per-node, per-thread statistics for the time range, up to the newest
        // snapshot. The distinct triples, joined to the thread filter table, keep only the
        // filtered threads. The rows are grouped by node, and total() adds up the throw counts
        // across threads. For example, node 7 with 2 throws on one thread and 3 on another gives
        // one row with 5. A node whose total is 0 is dropped by the having clause. Message and
        // TypeInstanceId are the same within a group, because the where clause fixes a single
        // description id.
        var results = database.Connection.ExecuteQuery<ExceptionContextResult>($"""
                with
                Statistics as ({SqlStatements.SelectCallTreeExceptionStatisticRange("@BeginTime", "@EndTime", "@MaxSnapshotId")})

                select
                    s.{nameof(ExceptionContextResult.ExceptionDescriptionId)},
                    e.{nameof(ExceptionContextResult.Message)},
                    e.{nameof(ExceptionContextResult.TypeInstanceId)},
                    s.{nameof(ExceptionContextResult.CallTreeNodeId)},
                    total(s.{nameof(ExceptionContextResult.ThrowCount)}) as {nameof(ExceptionContextResult.ThrowCount)}
                from
                    (select distinct CallTreeNodeId, ExceptionDescriptionId, ThreadId from CallTreeExceptionStatistics) c
                    inner join {threadFilterTableName} t on t.Id = c.ThreadId
                    inner join ExceptionDescriptions e on e.Id = c.ExceptionDescriptionId
                    inner join Statistics s on s.CallTreeNodeId = c.CallTreeNodeId and s.ExceptionDescriptionId = c.ExceptionDescriptionId and s.ThreadId = c.ThreadId
                where
                    c.ExceptionDescriptionId = @ExceptionDescriptionId
                group by
                    s.CallTreeNodeId
                having
                    total(s.ThrowCount) <> 0
            """, new
            {
                ExceptionDescriptionId = exceptionDescriptionId,
                BeginTime = timeRange.Begin,
                EndTime = timeRange.End,
                MaxSnapshotId = database.Snapshots.GetMaxSnapshotId(),
            }).ToArray();

        // TypeInstance is not a query column. It is resolved here from the object store, and rows
        // with no TypeInstanceId keep it null.
        foreach (var result in results)
        {
            if (result.TypeInstanceId is not null)
                result.TypeInstance = database.Objects.TypeInstances[result.TypeInstanceId.Value];
        }

        return results;
    }

    /// <summary>
    /// Row shape for the query. Column aliases are taken from these property names through nameof,
    /// so renaming a property renames the column it maps from. ThrowCount is a double because
    /// SQLite's total() returns a floating value.
    /// </summary>
    private class ExceptionContextResult
    {
        public long ExceptionDescriptionId { get; set; }

        public string? Message { get; set; }

        public long? TypeInstanceId { get; set; }

        public long CallTreeNodeId { get; set; }

        public double ThrowCount { get; set; }

        public ProfiledTypeInstance? TypeInstance { get; set; }
    }
}
