/*
 * Root of the thread selector tree: it stands for all threads and loads process items as its
 * children. CreateChildrenAsync runs one SQL query that totals thread times per process. It keeps
 * processes whose name or id match the search, or that own a matching thread, then sorts and
 * limits them. Each row is wrapped in a ThreadFilterItem backed by a ProcessItemStrategy.
 */
using System.Collections.Immutable;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Views;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations.Items;

internal class AllItemStrategy : ThreadFilterItemStrategy
{
    private static readonly IList<ITreeListIcon> icons =
        ImmutableArray.Create<ITreeListIcon>(
            new TreeListIcon(ThreadSelectorResourceKeys.AllItemIcon, WelvoTec.UI.Strings.AllThreads));

    private readonly IThreadSelectorTree tree;

    public AllItemStrategy(IThreadSelectorTree tree)
    {
        this.tree = tree ?? throw new ArgumentNullException(nameof(tree));
    }

    public override bool CanHaveChildren => true;

    public override IList<ITreeListIcon> Icons => icons;

    /// <summary>
    /// The root is always shown open.
    /// </summary>
    public override bool IsExpanded => true;

    public override string ShowMoreChildrenName => WelvoTec.UI.Strings.ShowMoreProcesses;

    public override string ShowNonMatchingChildrenName => WelvoTec.UI.Strings.ShowNonMatchingProcesses;

    public override void BuildFilter(IThreadFilterBuilder filterBuilder)
    {
        ArgumentNullException.ThrowIfNull(filterBuilder);

        filterBuilder.AddAllThreads();
    }

    public override async Task<IThreadSelectorItem[]> CreateChildrenAsync(
        bool showNonMatchingChildren,
        int childrenLimit,
        CancellationToken cancellationToken = default)
    {
        // When non-matching children are requested, the predicate is built without the tree's
        // search text, so the search does not narrow the list.
        var searchPredicate = new ThreadSearchPredicate(showNonMatchingChildren ? null : tree.SearchText);
        // Processes are matched on executable file name and system process id. Threads, in the
        // second condition, are matched on their display name, with the unnamed default, and on
        // system thread id.
        var searchProcessCondition = searchPredicate.ToSql("path_filename(p.ExecutablePath)", "p.SystemProcessId", "@SearchRegex", "@SearchId");
        var searchThreadCondition = searchPredicate.ToSql(ThreadSelectorSql.ThreadName("@DefaultThreadName"), "SystemThreadId", "@SearchRegex", "@SearchId");

        // Because of the inner join, a process appears only if at least one of its threads is in
        // SelectorThreads. SelectedTime is null when either bound of the selected range is
        // missing; otherwise it is the summed thread time.
        var sql = $"""
            with

            SelectorThreads as (
                {ThreadSelectorSql.Threads(tree.TimeType, "@SelectedBeginTime", "@SelectedEndTime", "@MaxSnapshotId")}),

            SelectorProcesses as (
                select
                    p.Id as RowId,
                    path_filename(p.ExecutablePath) as Name,
                    p.SystemProcessId as Id,
                    case when @SelectedBeginTime is null or @SelectedEndTime is null then null                            
                        else total(t.SelectedTime) end as SelectedTime,
                    total(t.TotalTime) as TotalTime
                from
                    Processes p
                    inner join SelectorThreads t on t.ProcessId = p.Id
                where
                    ({searchProcessCondition}) or
                    exists (select 1 from Threads where ProcessId = p.Id and ({searchThreadCondition}))
                group by p.Id)

            select *
            from SelectorProcesses
            {ThreadSelectorSql.OrderItemsBy(tree.SortDescriptions)}
            limit @Limit
            """;

        // Runtime values are passed as named parameters; childrenLimit becomes @Limit, so at most
        // that many processes come back.
        var results = (await tree.Database.ExecuteQueryAsync<ThreadSelectorItemResult>(
            sql,
            new
            {
                tree.MaxSnapshotId,
                SelectedBeginTime = tree.SelectedTimeRange?.Begin,
                SelectedEndTime = tree.SelectedTimeRange?.End,
                DefaultThreadName = WelvoTec.UI.Strings.UnnamedThread,
                searchPredicate.SearchRegex,
                searchPredicate.SearchId,
                Limit = childrenLimit
            },
            cancellationToken)).ToList();

        // Children open when there is a single process or a search is active. One result, or
        // search text "foo" with five results, expands them; three results with no search leaves
        // them closed.
        var isExpanded = results.Count == 1 || !string.IsNullOrEmpty(tree.SearchText);

        return results
            .Select(r => CreateProcessItem(r, isExpanded))
            .ToArray();
    }

    private IThreadSelectorItem CreateProcessItem(ThreadSelectorItemResult result, bool isExpanded)
    {
        // The source key uses the database row id, while Id gets the system process id.
        var source = ("Process", result.RowId);

        var strategy = new ProcessItemStrategy(tree, result.RowId, isExpanded);

        return new ThreadFilterItem(tree, strategy, source)
        {
            Name = result.Name,
            Id = result.Id,
            SelectedTime = result.SelectedTime,
            TotalTime = result.TotalTime
        };
    }
}
