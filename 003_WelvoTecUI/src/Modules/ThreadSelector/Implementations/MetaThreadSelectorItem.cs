using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

/// <summary>
/// Meta item.
/// </summary>
internal class MetaThreadSelectorItem : ThreadSelectorItem
{
    /// <summary>
    /// The action is cleared after its first run, so expanding the item again does nothing.
    /// </summary>
    private Action? expandAction;

    /// <summary>
    /// Initializes a new instance of the <see cref="MetaThreadSelectorItem" /> class.
    /// </summary>
    /// <param name="tree">The tree.</param>
    /// <param name="expandAction">Method to be invoked when it is expanded.</param>
    public MetaThreadSelectorItem(IThreadSelectorTree tree, Action expandAction) : base(tree, TreeListItemOptions.Meta)
    {
        this.expandAction = expandAction ?? throw new ArgumentNullException(nameof(expandAction));
    }

    /// <summary>
    /// Gets the children.
    /// </summary>
    public override IList<ITreeListItem> Children => Array.Empty<ITreeListItem>();

    /// <summary>
    /// Called when <see cref="ITreeListItem.IsExpanded" /> changes.
    /// </summary>
    protected override void OnIsExpandedChanged()
    {
        base.OnIsExpandedChanged();
        
        // Expansion is used as a one-shot click: base handling runs first, then the action runs
        // once and is released.
        if (this.IsExpanded && this.expandAction is not null)
        {
            this.expandAction();
            this.expandAction = null;
        }
    }
}
