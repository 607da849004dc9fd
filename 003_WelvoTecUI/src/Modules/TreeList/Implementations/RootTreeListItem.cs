/*
 * Supplies the root item of a tree, whose children come from one of three sources. They can be
 * empty, with the item reporting that it cannot have children, or a caller's children collection,
 * or a plain sequence that this root wraps in its own static collection. Its search text is null.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class RootTreeListItem : TreeListItem
{
    public RootTreeListItem(ITreeListTree tree)
        : base(tree, TreeListItemOptions.None)
    {
        Children = Array.Empty<ITreeListItem>();
    }
    public RootTreeListItem(ITreeListTree tree, TreeListChildrenCollection children)
        : base(tree, TreeListItemOptions.CanHaveChildren)
    {
        Children = children ?? throw new ArgumentNullException(nameof(children));
    }
    public RootTreeListItem(ITreeListTree tree, IEnumerable<ITreeListItem> children)
        : base(tree, TreeListItemOptions.CanHaveChildren)
    {
        ArgumentNullException.ThrowIfNull(children);

        Children = new StaticTreeListChildrenCollection(this, children);
    }
    public override IList<ITreeListItem> Children { get; }
    public override string? SearchText => null;
}
