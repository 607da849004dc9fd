/*
 * A synthetic call grid row that groups insignificant call items under one node whose name states
 * how many there are. Its children come only from RefreshChildren, which reparents them, records
 * their node ids and sums their times, hit counts and exception counts into this item's own
 * values. The name is computed on demand and cached until the children change.
 */
using System.Collections.ObjectModel;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal class InsignificantCallTreeItem : CallGridItem
{
    /// <summary>
    /// Cached display name, where null means it is rebuilt from the current child count on the next
    /// read.
    /// </summary>
    private string? name;
    /// <summary>
    /// Writable backing list; other code sees it only through the read-only Children wrapper.
    /// </summary>
    private readonly BindableCollection<ITreeListItem> children = [];


    public InsignificantCallTreeItem(ICallTreeTree tree)
        : base(
            tree,
            TreeListItemOptions.CanHaveChildren | TreeListItemOptions.ChildrenLoaded)
    {
        Children = new ReadOnlyObservableCollection<ITreeListItem>(children);

        HasCollapseAll = true;
        HasCollapseDescendants = true;
        HasCollapseSiblings = true;
        HasCollapseOthers = true;
    }


    private void InvalidateName()
    {
        // A change notification is raised only if a name had been computed; if Name was never
        // read, there is nothing to refresh.
        if (name != null)
        {
            name = null;
            OnPropertyChanged(nameof(Name));
        }
    }


    /// <summary>
    /// Example: one child gives OneInsignificantItem, while 1234 children give XInsignificantItems
    /// with the count formatted under the current culture's N0 pattern, such as "1,234".
    /// </summary>
    public override string Name => name ??=
        Children.Count == 1
            ? Strings.OneInsignificantItem
            : string.Format(Strings.XInsignificantItems, Children.Count.ToString("N0"));

    public override string? Namespace => null;
    public override string ShortName => Name;
    public override IList<ITreeListItem> Children { get; }


    public void RefreshChildren(IEnumerable<ICallCallTreeItem> children)
    {
        ArgumentNullException.ThrowIfNull(children);

        var totalTimeNoChildren = ProfilerTimeSpan.Zero;
        var totalTimeWithChildren = ProfilerTimeSpan.Zero;
        double hitCount = 0;
        double exceptionThrowCount = 0;

        // The clear and all adds run inside a deferral scope on the backing list that ends before
        // the totals are assigned.
        using (this.children.DeferNotifications())
        {
            this.children.Clear();
            // The node id set is rebuilt alongside the children, so it lists exactly the current
            // children's ids.
            NonRecursiveNodeIds.Clear();

            foreach (var child in children)
            {
                child.Parent = this;
                NonRecursiveNodeIds.Add(child.NodeId);
                this.children.Add(child);

                // Missing values are skipped rather than failing, so child times of 5, null and 3
                // sum to 8. With no children, all four totals are zero, not null.
                if (child.TimeWithoutChildren.HasValue)
                {
                    totalTimeNoChildren += child.TimeWithoutChildren.Value;
                }

                if (child.TimeWithChildren.HasValue)
                {
                    totalTimeWithChildren += child.TimeWithChildren.Value;
                }

                if (child.HitCount.HasValue)
                {
                    hitCount += child.HitCount.Value;
                }

                if (child.ExceptionThrowCount.HasValue)
                {
                    exceptionThrowCount += child.ExceptionThrowCount.Value;
                }
            }
        }

        // The name is invalidated only after the list is final, so the next read counts the new
        // children.
        InvalidateName();

        TimeWithoutChildren = totalTimeNoChildren;
        TimeWithChildren = totalTimeWithChildren;

        HitCount = hitCount;
        ExceptionThrowCount = exceptionThrowCount;
    }
}
