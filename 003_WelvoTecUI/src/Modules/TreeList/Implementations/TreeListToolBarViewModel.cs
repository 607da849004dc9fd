using System.Collections.Generic;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

/// <summary>
/// Provides a base view model for tree list tool bar implementations.
/// </summary>
internal class TreeListToolBarViewModel : ViewModel, ITreeListToolBarViewModel
{
    /// <inheritdoc />
    protected override void Dispose(bool disposing)
    {
        // Clearing TreeList runs the normal change path, which unsubscribes from the old tree list
        // and tree so they stop holding this view model alive through its handlers.
        if (disposing)
        {
            TreeList = null;
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Gets or sets the tree list view model to follow, or <see langword="null" /> if none.
    /// </summary>
    public ITreeListViewModel? TreeList
    {
        get;
        set
        {
            if (!EqualityComparer<ITreeListViewModel>.Default.Equals(field, value))
            {
                var oldValue = field;
                OnPropertyChanging();
                field = value;
                // Runs after the field is assigned but before PropertyChanged, so overrides
                // already see the new TreeList while listeners are not yet told of it.
                OnTreeListChanged(oldValue, value);
                OnPropertyChanged();
            }
        }
    }

    private void OnTreeListChanged(ITreeListViewModel? oldValue, ITreeListViewModel? newValue)
    {
        if (oldValue != null)
        {
            oldValue.RemovePropertyChangedHandler(m => m.TreeSource, TreeList_TreeSourceChanged);
            oldValue.RemovePropertyChangedHandler(m => m.Tree, TreeList_TreeChanged);
            // Reset before OnTreeListChanged so overrides never see the old tree list's source or
            // tree paired with the new tree list.
            TreeSource = null;
            Tree = null;
        }

        // Overrides run between tear-down and set-up, when TreeSource and Tree are null whenever
        // an old value existed.
        OnTreeListChanged();

        if (newValue != null)
        {
            // Subscribe before copying the current values so a change raised right after is not
            // missed.
            newValue.AddPropertyChangedHandler(m => m.TreeSource, TreeList_TreeSourceChanged);
            newValue.AddPropertyChangedHandler(m => m.Tree, TreeList_TreeChanged);
            TreeSource = newValue.TreeSource;
            Tree = newValue.Tree;
        }
    }

    private void TreeList_TreeSourceChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Reads from TreeList instead of the sender, so a late event from a detached tree list
        // still yields the current value.
        TreeSource = TreeList?.TreeSource;
    }

    private void TreeList_TreeChanged(object? sender, PropertyChangedEventArgs e)
    {
        Tree = TreeList?.Tree;
    }

    /// <summary>
    /// Called when the <see cref="TreeList" /> value changes.
    /// </summary>
    protected virtual void OnTreeListChanged()
    {
    }

    /// <summary>
    /// Gets the current tree source to provide data from.
    /// </summary>
    protected ITreeListTreeSource? TreeSource
    {
        get;
        private set
        {
            if (!EqualityComparer<ITreeListTreeSource>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnTreeSourceChanged(value);
                OnPropertyChanged();
            }
        }
    }

    private void OnTreeSourceChanged(ITreeListTreeSource? value)
    {
        OnTreeSourceChanged();
    }

    /// <summary>
    /// Called when the <see cref="TreeSource" /> value changes.
    /// </summary>
    protected virtual void OnTreeSourceChanged()
    {
    }

    /// <summary>
    /// Gets the current tree to provide menu-like commands for.
    /// </summary>
    protected ITreeListTree? Tree
    {
        get;
        private set
        {
            if (!EqualityComparer<ITreeListTree>.Default.Equals(field, value))
            {
                // Kept so the handlers can be removed from the tree being replaced; without that
                // the old tree keeps raising events here.
                var oldValue = field;
                OnPropertyChanging();
                field = value;
                OnTreeChanged(oldValue, value);
                OnPropertyChanged();
            }
        }
    }

    private void OnTreeChanged(ITreeListTree? oldValue, ITreeListTree? newValue)
    {
        if (oldValue != null)
        {
            oldValue.RemovePropertyChangedHandler(t => t.RootItem, Tree_RootItemChanged);
            oldValue.Selection.SelectionChanged -= Tree_SelectionChanged;
        }

        if (newValue != null)
        {
            newValue.AddPropertyChangedHandler(t => t.RootItem, Tree_RootItemChanged);
            newValue.Selection.SelectionChanged += Tree_SelectionChanged;
        }

        // All three hooks fire on every tree swap, because a new tree brings its own root item and
        // selection even when no event of theirs fired.
        OnTreeChanged();
        OnRootItemChanged();
        OnSelectionChanged();
    }

    /// <summary>
    /// Called when the <see cref="Tree" /> value changes.
    /// </summary>
    protected virtual void OnTreeChanged()
    {
    }

    private void Tree_RootItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        OnRootItemChanged();
    }

    /// <summary>
    /// Called when the root item of <see cref="Tree" /> changes.
    /// </summary>
    protected virtual void OnRootItemChanged()
    {
        // CollapseAllCommand is derived from the root item, so bindings must re-read it whenever
        // the root changes.
        OnPropertyChanged(nameof(CollapseAllCommand));
    }

    /// <summary>
    /// Gets the root tree item, or <see langword="null" /> if the tree isn't set.
    /// </summary>
    protected ITreeListItem? RootItem => Tree?.RootItem;

    private void Tree_SelectionChanged(object? sender, ItemSelectionEventArgs<ITreeListItem> e)
    {
        OnSelectionChanged();
    }

    /// <summary>
    /// Called when the <see cref="SelectedItem" /> property changes.
    /// </summary>
    protected virtual void OnSelectionChanged()
    {
    }

    /// <summary>
    /// Gets the selected tree item, or <see langword="null" /> if the tree isn't set.
    /// </summary>
    protected ITreeListItem? SelectedItem => Tree?.Selection.SelectedItem;

    /// <summary>
    /// Gets the selected tree items, or <see langword="null" /> if the tree isn't set.
    /// </summary>
    protected IReadOnlyList<ITreeListItem>? SelectedItems => Tree?.Selection.SelectedItems;

    /// <summary>
    /// Gets a command to collapse all expanded tree items, or <see cref="RelayCommands.Disabled" /> if unavailable.
    /// </summary>
    public IRelayCommand CollapseAllCommand => RootItem?.CollapseAllCommand ?? RelayCommands.Disabled;
}
