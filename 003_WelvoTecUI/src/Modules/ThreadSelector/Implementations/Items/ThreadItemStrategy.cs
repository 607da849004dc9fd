/*
 * Leaf item for a single thread: it adds that thread to the filter and has no children.
 */
using System.Collections.Immutable;

using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Views;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations.Items;

internal class ThreadItemStrategy : ThreadFilterItemStrategy
{
    private static readonly IList<ITreeListIcon> icons =
        ImmutableArray.Create<ITreeListIcon>(
            new TreeListIcon(ThreadSelectorResourceKeys.ThreadItemIcon, WelvoTec.UI.Strings.Thread));

    /// <summary>
    /// Database row id of the thread, taken from the RowId column of the process query.
    /// </summary>
    private readonly long threadId;

    public ThreadItemStrategy(long threadId)
    {
        this.threadId = threadId;
    }

    public override bool CanHaveChildren => false;

    public override IList<ITreeListIcon> Icons => icons;

    public override void BuildFilter(IThreadFilterBuilder filterBuilder)
    {
        ArgumentNullException.ThrowIfNull(filterBuilder);

        // The filter gets the row id, not the system thread id.
        filterBuilder.AddThread(threadId);
    }

    public override Task<IThreadSelectorItem[]> CreateChildrenAsync(
        bool showNonMatchingChildren,
        int childrenLimit,
        CancellationToken cancellationToken = default)
    {
        // Returns an empty array without querying, whatever the arguments.
        return Task.FromResult(Array.Empty<IThreadSelectorItem>());
    }
}
