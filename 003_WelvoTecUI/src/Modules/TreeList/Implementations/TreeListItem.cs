/*
 * Serves as the abstract base for tree nodes. It keeps expansion, selection and loading state as
 * observable properties, and their generated change hooks forward to virtual methods, the tree's
 * selection and its behaviors. Children load lazily through LoadChildrenAsync, which a counted
 * loading scope and an async lock guard. A ChildrenLoaded flag then stops any later load. The
 * collapse commands start from the root or the parent and walk only children that are already
 * loaded, each with a predicate that decides which items get IsExpanded cleared.
 */
using System.Collections.Immutable;
using System.Threading;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using Nito.AsyncEx;

#nullable enable

namespace WelvoTec.UI.Modules.TreeList.Implementations;

abstract partial class TreeListItem : ObservableObject, ITreeListItem
{
  #region Fields

  /// <summary>
  /// Cached result of CreateIcons; null means not built yet, and InvalidateIcons resets it to null.
  /// </summary>
  private ImmutableArray<ITreeListIcon>? icons;

  /// <summary>
  /// Number of loading scopes still open; IsLoading is true while it is above zero, e.g. two
  /// overlapping loads give 2, and ending one leaves 1, so the item still shows as loading.
  /// </summary>
  private int isLoadingCount;

  /// <summary>
  /// Created on the first load and set back to null once a load succeeds; after a cancelled or
  /// failed load it stays and is reused by the next attempt.
  /// </summary>
  private AsyncLock? childrenLock;

  /// <summary>
  /// Backing field for ChildrenLoaded, seeded from the ChildrenLoaded option so such an item never
  /// runs a load.
  /// </summary>
  private bool childrenLoaded;

  #endregion

  #region Constructor

  /// <summary>
  /// Rejects Meta together with CanHaveChildren, and ChildrenLoaded without CanHaveChildren, before
  /// storing anything.
  /// </summary>
  protected TreeListItem(ITreeListTree tree,
                         TreeListItemOptions options)
  {
    // Check arguments.
    if (options.HasFlag(TreeListItemOptions.CanHaveChildren) &&
        options.HasFlag(TreeListItemOptions.Meta))
    {
      throw new ArgumentException(
                $"{nameof(TreeListItemOptions.CanHaveChildren)} and {nameof(TreeListItemOptions.Meta)} cannot be specified both.",
                nameof(options));
    }

    if (options.HasFlag(TreeListItemOptions.ChildrenLoaded) &&
        !options.HasFlag(TreeListItemOptions.CanHaveChildren))
    {
      throw new ArgumentException(
                $"{nameof(TreeListItemOptions.ChildrenLoaded)} behavior requires {nameof(TreeListItemOptions.CanHaveChildren)}.",
                nameof(options));
    }

    // Save properties.
    this.Tree = tree ?? throw new ArgumentNullException(nameof(tree));
    this.Options = options;

    // Initialize properties.
    this.childrenLoaded = options.HasFlag(TreeListItemOptions.ChildrenLoaded);
  }

  #endregion

  #region Properties

  #region Tree

  public ITreeListTree Tree { get; }

  #endregion

  #region Parent

  [ObservableProperty]
  public partial ITreeListItem? Parent { get; set; }

  #endregion

  #region Options

  public TreeListItemOptions Options { get; }

  #endregion

  #region DefaultActionCommand

  public virtual ICommand? DefaultActionCommand => null;

  #endregion

  #region Icons

  /// <summary>
  /// CreateIcons runs once and its result is frozen into an immutable array until InvalidateIcons
  /// clears the cache.
  /// </summary>
  public IList<ITreeListIcon> Icons
  {
    get
    {
      // The result is cached; an item whose icons depend on state that changes calls
      // InvalidateIcons.
      return this.icons ??= this.CreateIcons().ToImmutableArray();
    }
  }

  /// <summary>
  /// Clearing before raising the change makes a listener that re-reads Icons get a freshly built
  /// array.
  /// </summary>
  protected void InvalidateIcons()
  {
    this.icons = null;
    OnPropertyChanged(nameof(Icons));
  }

  protected virtual IEnumerable<ITreeListIcon> CreateIcons()
  {
    return [];
  }

  #endregion

  #region IsMeta

  public bool IsMeta => this.Options.HasFlag(TreeListItemOptions.Meta);

  #endregion

  #region IsLoading

  [ObservableProperty]
  public partial bool IsLoading { get; private set; }

  protected virtual void OnIsLoadingChanged()
  {
  }

  #endregion

  #region IsExpanded

  [ObservableProperty]
  public partial bool IsExpanded { get; set; }

  /// <summary>
  /// The loading scope's handle is discarded, so its count is not lowered here and IsLoading stays
  /// true; the !IsLoading check stops a second expand from opening another scope.
  /// </summary>
  protected virtual void OnIsExpandedChanged()
  {
    // Show the loading state when a meta item gets expanded.
    if (this.IsMeta && this.IsExpanded && !this.IsLoading)
    {
      _ = this.BeginLoading();
    }
  }

  #endregion

  #region IsSelected

  [ObservableProperty]
  public partial bool IsSelected { get; set; }

  protected virtual void OnIsSelectedChanged()
  {
    // Notify about changed selection.
    this.Tree.Selection.NotifySelectionChanged(this);
  }

  #endregion

  #region ContextMenu

  public virtual IContextMenuViewModel? GetContextMenu()
  {
    // Returns null when the tree has no menu provider.
    return this.Tree.ItemMenuProvider?.CreateMenu(this);
  }

  #endregion

  #endregion

  #region IsLoading

  /// <summary>
  /// Begins an operation that loads something.
  /// </summary>
  /// <returns>An IDisposable that ends the operation when disposed.</returns>
  protected IDisposable BeginLoading()
  {
    // Each call must be paired with disposing the returned object, which lowers the count again.
    this.isLoadingCount++;
    this.IsLoading = this.isLoadingCount > 0;

    return new DisposeAction(() =>
                             {
                               this.isLoadingCount--;
                               this.IsLoading = this.isLoadingCount > 0;
                             });
  }

  #endregion

  #region Loading children

  #region CanHaveChildren

  public bool CanHaveChildren => this.Options.HasFlag(TreeListItemOptions.CanHaveChildren);

  #endregion

  #region ChildrenLoaded

  public bool ChildrenLoaded
  {
    get => this.childrenLoaded;
    private set => this.SetProperty(this.childrenLoaded,
                                    value,
                                    newValue =>
                                    {
                                      this.childrenLoaded = newValue;
                                      this.OnChildrenLoadedChanged();
                                    });
  }

  protected virtual void OnChildrenLoadedChanged()
  {
  }

  #endregion

  #region LoadChildrenAsync

  /// <summary>
  /// Uses a double-checked pattern: a cheap flag check, then the lock, then the flag again, so
  /// concurrent callers load only once. If cancellation comes through the caller's token or the
  /// tree's dispose token, the method throws and ChildrenLoaded stays false, so a later call
  /// retries.
  /// </summary>
  public async Task LoadChildrenAsync(CancellationToken cancellationToken = default)
  {
    // Stop if there are no or already loaded children.
    if (this.ChildrenLoaded || !this.CanHaveChildren)
    {
      return;
    }

    // Opened before waiting for the lock, so a caller queued behind another load also shows
    // IsLoading.
    using var _ = this.BeginLoading();

    using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(this.Tree.DisposeCancellationToken,
                                                                          cancellationToken);

    // Lock the operation to prevent concurrent loads.
    if (this.childrenLock == null)
    {
      this.childrenLock = new();
    }
    using var childrenLockToken = await this.childrenLock.LockAsync(linkedCts.Token);

    // Check that we did not wait for another load operation that has completed us.
    if (this.ChildrenLoaded)
    {
      return;
    }

    // Load our children.
    await this.PerformLoadChildrenAsync(linkedCts.Token);

    // Mark as loaded and clear the lock.
    this.ChildrenLoaded = true;
    // The lock is no longer needed because ChildrenLoaded now ends every later call at the first
    // check.
    this.childrenLock = null;
  }

  public abstract IList<ITreeListItem> Children { get; }

  /// <summary>
  /// Only a TreeListChildrenCollection is loaded by default; any other Children list is left as is
  /// unless an override loads it.
  /// </summary>
  protected virtual async Task PerformLoadChildrenAsync(CancellationToken cancellationToken)
  {
    // Automatically load if the children collection is backed by a TreeListCollection.
    if (this.Children is TreeListChildrenCollection collection)
    {
      await collection.LoadAsync(cancellationToken);
    }
  }

  #endregion

  #endregion

  #region Collapse

  #region CollapseAll

  [RelayCommand]
  private void CollapseAll()
  {
    // The command form passes false, so the predicate spares the root (the only item with no
    // Parent) and it stays expanded.
    this.CollapseAll(false);
  }

  [ObservableProperty]
  public partial bool HasCollapseAll { get; set; }

  public void CollapseAll(bool collapseRoot)
  {
    var root = this.FindRootItem();
    CollapseDescendants(root,
                        collapseRoot
                          ? null
                          : item => item.Parent != null);
  }

  /// <summary>
  /// Hands the traversal to Recursion.Execute as RecursiveCall steps; a null predicate collapses
  /// every visited item.
  /// </summary>
  private static void CollapseDescendants(ITreeListItem item,
                                          Predicate<ITreeListItem>? shouldCollapse = null)
  {
    Recursion.Execute(() => CollapseRecursiveCall(item, shouldCollapse));
  }

  /// <summary>
  /// Collapses the item first, then yields one step per child, descending only where children are
  /// already loaded, so collapsing never starts a load.
  /// </summary>
  private static IEnumerable<RecursiveCall> CollapseRecursiveCall(ITreeListItem item,
                                                                  Predicate<ITreeListItem>? shouldCollapse)
  {
    // Collapse parent if required.
    if (shouldCollapse is null || shouldCollapse(item))
    {
      item.IsExpanded = false;
    }

    // Collapse children if available.
    if (item.ChildrenLoaded)
    {
      foreach (var child in item.Children)
      {
        yield return new(() => CollapseRecursiveCall(child, shouldCollapse));
      }
    }
  }

  #endregion

  #region CollapseSiblings

  [RelayCommand]
  public void CollapseSiblings()
  {
    if (this.Parent != null)
    {
      // The parent's children include this item, so it is collapsed along with its siblings.
      foreach (var sibling in this.Parent.Children)
      {
        CollapseDescendants(sibling, null);
      }

      this.BringIntoView();
    }
  }

  [ObservableProperty]
  public partial bool HasCollapseSiblings { get; set; }

  #endregion

  #region CollapseDescendants

  [RelayCommand]
  public void CollapseDescendants()
  {
    CollapseDescendants(this);
  }

  [ObservableProperty]
  public partial bool HasCollapseDescendants { get; set; }

  #endregion

  #region CollapseOthers

  [RelayCommand]
  public void CollapseOthers()
  {
    var root = this.FindRootItem();

    // For a path Root > A > B, calling on B gives {A, Root}, so every loaded item but A and Root
    // is collapsed, B included, and the path to B stays open.
    var ancestors = this.GetAncestors().ToHashSet();

    CollapseDescendants(root, item => !ancestors.Contains(item));

    this.BringIntoView();
  }

  [ObservableProperty]
  public partial bool HasCollapseOthers { get; set; }

  #endregion

  #region Helpers

  public ITreeListItem FindRootItem()
  {
    ITreeListItem item = this;
    while (item.Parent != null)
    {
      item = item.Parent;
    }

    return item;
  }

  public IEnumerable<ITreeListItem> GetAncestors()
  {
    // Yields lazily, nearest parent first, up to the root.
    for (var parent = this.Parent; parent != null; parent = parent.Parent)
    {
      yield return parent;
    }
  }

  #endregion

  #endregion

  #region Actions

  public void BringIntoView()
  {
    this.Tree.ViewModel?.BringItemIntoView(this);
  }

  #endregion

  #region Searching

  public abstract string? SearchText { get; }

  #endregion

  #region Event handlers

  /// <summary>
  /// The generated hooks below run only when a value actually changes, and they forward to the
  /// virtual overrides.
  /// </summary>
  partial void OnIsLoadingChanged(bool value)
  {
    this.OnIsLoadingChanged();
  }

  partial void OnIsExpandedChanged(bool value)
  {
    this.OnIsExpandedChanged();
  }

  partial void OnIsSelectedChanged(bool value)
  {
    this.OnIsSelectedChanged();

    // Behaviors are told after the tree's selection has been notified.
    foreach (var behavior in this.Tree.Behaviors)
    {
      behavior.OnIsSelectedChanged(this);
    }
  }

  #endregion
}
