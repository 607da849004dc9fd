using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

/// <summary>
/// Base class for thread filter item strategies.
/// </summary>
internal abstract class ThreadFilterItemStrategy : IThreadFilterItemStrategy
{
    /// <summary>
    /// Gets a value which indicates whether the item can have children.
    /// </summary>
    public abstract bool CanHaveChildren { get; }

    /// <summary>
    /// Gets icons that are displayed with the thread filter item.
    /// </summary>
    public abstract IList<ITreeListIcon> Icons { get; }

    /// <summary>
    /// Asynchronously creates children for <see cref="ThreadFilterItem"/>.
    /// </summary>
    /// <param name="showNonMatchingChildren">Indicates whether non-matching children should be shown.</param>
    /// <param name="childrenLimit">The maximum number of children.</param>
    /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
    public abstract Task<IThreadSelectorItem[]> CreateChildrenAsync(bool showNonMatchingChildren, int childrenLimit, CancellationToken cancellationToken = default);

    /// <summary>
    /// Adds thread filter to the filter builder.
    /// </summary>
    /// <param name="filterBuilder">The filter builder.</param>
    public abstract void BuildFilter(IThreadFilterBuilder filterBuilder);

    /// <summary>
    /// Gets a value which indicates whether the item is expanded.
    /// </summary>
    public virtual bool IsExpanded => false;

    /// <summary>
    /// Gets the number by which the number of children is limited.
    /// </summary>
    public virtual int ChildrenLimit => 15;

    /// <summary>
    /// Gets a value which indicates whether non-matching children should be shown.
    /// </summary>
    public virtual bool ShowNonMatchingChildren => false;

    /// <summary>
    /// Gets the name of the meta-item that displays more children, or
    /// <see langword="null" /> if the meta-item should not be shown.
    /// </summary>
    public virtual string? ShowMoreChildrenName => null;

    /// <summary>
    /// Gets the name of the meta-item that displays non-matching children, or
    /// <see langword="null" /> if the meta-item should not be shown.
    /// </summary>
    public virtual string? ShowNonMatchingChildrenName => null;
}
