/*
 * Tree item for one process, whose children are its threads. BuildFilter adds the process by
 * database row id. CreateChildrenAsync queries that process's threads with their times and applies
 * the search to each thread's display name and system id. It then sorts and limits the rows and
 * wraps each one with a leaf ThreadItemStrategy.
 */
using System.Collections.Immutable;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations.Items;

internal class ProcessItemStrategy : ThreadFilterItemStrategy
{
    private static readonly IList<ITreeListIcon> icons =
        ImmutableArray.Create<ITreeListIcon>(
            new TreeListIcon(ThreadSelectorResourceKeys.ProcessItemIcon, WelvoTec.UI.Strings.Process));

    private readonly IThreadSelectorTree tree;
    /// <summary>
    /// Database row id of the process, taken from the RowId column of the parent query, not the
    /// system process id.
    /// </summary>
    private readonly long processId;

    public ProcessItemStrategy(IThreadSelectorTree tree, long processId, bool isExpanded)
    {
        this.tree = tree ?? throw new ArgumentNullException(nameof(tree));
        this.processId = processId;
        // Expansion is decided by the parent when it creates this item and stays fixed.
        IsExpanded = isExpanded;
    }

    public override bool CanHaveChildren => true;

    public override IList<ITreeListIcon> Icons => icons;

    public override bool IsExpanded { get; }

    public override string ShowMoreChildrenName => WelvoTec.UI.Strings.ShowMoreThreads;

    public override string ShowNonMatchingChildrenName => WelvoTec.UI.Strings.ShowNonMatchingThreads;

    public override void BuildFilter(IThreadFilterBuilder filterBuilder)
    {
        ArgumentNullException.ThrowIfNull(filterBuilder);

        filterBuilder.AddProcess(processId);
    }

    public override async Task<IThreadSelectorItem[]> CreateChildrenAsync(
        bool showNonMatchingChildren,
        int childrenLimit,
        CancellationToken cancellationToken = default)
    {
        // Requesting non-matching children builds the predicate without search text.
        var searchPredicate = new ThreadSearchPredicate(showNonMatchingChildren ? null : tree.SearchText);

        // The search runs on the outer query, so it sees the computed Name and the system thread
        // id. Name falls back to @DefaultName for unnamed threads.
        var sql = $"""
            with

            AllThreads as (
                {ThreadSelectorSql.Threads(tree.TimeType, "@SelectedBeginTime", "@SelectedEndTime", "@MaxSnapshotId")}),

            ProcessThreads as (
                select
                    Id as RowId,
                    {ThreadSelectorSql.ThreadName("@DefaultName")} as Name,
                    SystemThreadId as Id,
                    SelectedTime,
                    TotalTime
                from AllThreads
                where ProcessId = @ProcessId)

            select *
            from ProcessThreads
            where {searchPredicate.ToSql("Name", "Id", "@SearchRegex", "@SearchId")}
            {ThreadSelectorSql.OrderItemsBy(tree.SortDescriptions)}
            limit @Limit
            """;

        // The time range and snapshot parameters match the parent query's, so these thread times
        // are computed the same way as the parent's process totals.
        var results = await tree.Database.ExecuteQueryAsync<ThreadSelectorItemResult>(
            sql,
            new
            {
                ProcessId = processId,
                tree.MaxSnapshotId,
                SelectedBeginTime = tree.SelectedTimeRange?.Begin,
                SelectedEndTime = tree.SelectedTimeRange?.End,
                DefaultName = WelvoTec.UI.Strings.UnnamedThread,
                searchPredicate.SearchRegex,
                searchPredicate.SearchId,
                Limit = childrenLimit
            },
            cancellationToken);

        return results
            .Select(CreateThreadItem)
            .ToArray();
    }

    private IThreadSelectorItem CreateThreadItem(ThreadSelectorItemResult result)
    {
        // Both the source key and the strategy use the thread's row id.
        var source = ("Thread", result.RowId);
        var strategy = new ThreadItemStrategy(result.RowId);

        return new ThreadFilterItem(tree, strategy, source)
        {
            Name = result.Name,
            Id = result.Id,
            SelectedTime = result.SelectedTime,
            TotalTime = result.TotalTime
        };
    }
}
