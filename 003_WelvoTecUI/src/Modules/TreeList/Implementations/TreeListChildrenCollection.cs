/*
 * Base for a tree item's child list, which bindings see as read-only while subclasses fill and
 * reorder the inner bindable list. Children load once: LoadAsync runs the subclass's
 * LoadItemsAsync and then SortItems under an async lock, and afterwards marks the collection
 * loaded. After loading, a change to the tree's sort comparer, or to an item property named in the
 * tree's sort descriptions, queues a single deferred sort through the tree. Dispose detaches the
 * subscription to the tree.
 */
using Nito.AsyncEx;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

abstract class TreeListChildrenCollection : ReadOnlyObservableCollection<ITreeListItem>, IDisposable
{
    private bool disposed;
    private bool isLoaded;
    private bool isSortScheduled;
    /// <summary>
    /// Created on the first load attempt and set back to null once loading succeeds, so a loaded
    /// collection holds no lock.
    /// </summary>
    private AsyncLock? loadLock;

    protected TreeListChildrenCollection(ITreeListItem parent)
        : base(new BindableCollection<ITreeListItem>())
    {
        this.Parent = parent ?? throw new ArgumentNullException(nameof(parent));
        // The collection stays subscribed to the tree until Dispose, which is what removes this
        // handler.
        parent.Tree.PropertyChanged += Tree_PropertyChanged;
    }
    public ITreeListItem Parent { get; }
    protected new IBindableList<ITreeListItem> Items => (IBindableList<ITreeListItem>)base.Items;
    private void Tree_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // The sort comparer changed, so we need to update the sort order
        if (this.IsLoaded && !this.IsSortScheduled && e.IsPropertyChanged(nameof(ITreeListTree.SortComparer)))
        {
            DeferSort();
        }
    }

    #region IDisposable Members

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing)
    {
        if (this.disposed)
        {
            return;
        }

        if (disposing)
        {
            this.Parent.Tree.PropertyChanged -= this.Tree_PropertyChanged;
        }

        this.disposed = true;
    }
    private void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(this.disposed, this);
    }

    #endregion

    #region Observable members


    /// <summary>
    /// Returns false and raises no event when the value is unchanged, so setting IsSortScheduled to
    /// its current value notifies nobody.
    /// </summary>
    protected bool SetProperty<T>([NotNullIfNotNull(nameof(newValue))] ref T field, T newValue, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, newValue))
        {
            return false;
        }

        field = newValue;
        OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        return true;
    }

    #endregion

    #region Observable properties

    public bool IsLoaded
    {
        get => this.isLoaded;
        private set => SetProperty(ref this.isLoaded, value);
    }
    public bool IsSortScheduled
    {
        get => this.isSortScheduled;
        private set => SetProperty(ref this.isSortScheduled, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Loads at most once. IsLoaded is checked before the lock for speed and again inside it,
    /// because a caller that waited on the lock may find that the load has already finished.
    /// </summary>
    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        CheckDisposed();

        if (this.IsLoaded)
        {
            return;
        }

        if (this.loadLock is null)
        {
            this.loadLock = new AsyncLock();
        }

        using (await this.loadLock.LockAsync(cancellationToken))
        {
            if (this.IsLoaded)
            {
                return;
            }

            await this.LoadItemsAsync(cancellationToken);
            // Sorting straight after the load shows the first items in the tree's order; DeferSort
            // ignores the collection until IsLoaded is set.
            SortItems();

            this.IsLoaded = true;
            // Callers already waiting on the lock still hold a reference to it and leave through
            // the IsLoaded check inside it.
            this.loadLock = null;
        }
    }
    /// <summary>
    /// Merges repeated requests: while a sort is queued, further calls do nothing, so several
    /// changes in a row cause one sort when the tree runs the deferred action.
    /// </summary>
    public void DeferSort()
    {
        CheckDisposed();
        if (this.IsLoaded && !this.IsSortScheduled)
        {
            this.IsSortScheduled = true;
            this.Parent.Tree.Defer(() =>
            {
                // The flag is cleared before sorting, so changes made during or after this sort
                // can queue a new one.
                this.IsSortScheduled = false;
                SortItems();
            });
        }
    }
    /// <summary>
    /// Sorts at once instead of queueing. Before loading it does nothing, because LoadAsync sorts
    /// anyway.
    /// </summary>
    public void Sort()
    {
        CheckDisposed();
        if (this.IsLoaded)
        {
            SortItems();
        }
    }
    protected void TrackItemPropertyChanges(params IEnumerable<ITreeListItem> items)
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(items);

        foreach (var item in items)
        {
            item.PropertyChanged += this.Item_PropertyChanged;
        }
    }
    protected void UntrackItemPropertyChanges(params IEnumerable<ITreeListItem> items)
    {
        ArgumentNullException.ThrowIfNull(items);

        foreach (var item in items)
        {
            item.PropertyChanged -= this.Item_PropertyChanged;
        }
    }

    protected abstract Task LoadItemsAsync(CancellationToken cancellationToken);

    #endregion

    private void Item_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        var listItem = sender as ITreeListItem;
        if (listItem != null)
        {
            OnItemPropertyChanged(listItem, e);
        }
    }
    /// <summary>
    /// Example: with sort descriptions on "Name", a change to "Size" is ignored, while a change to
    /// "Name" or a null or empty property name, meaning all properties, queues a sort. With no sort
    /// descriptions nothing is queued, even though SortItems orders by the tree's comparer.
    /// </summary>
    protected virtual void OnItemPropertyChanged(ITreeListItem item, PropertyChangedEventArgs e)
    {
        ArgumentNullException.ThrowIfNull(item);

        if (this.IsLoaded && !this.IsSortScheduled)
        {
            var sortDescriptions = this.Parent.Tree.SortDescriptions;

            if (sortDescriptions.Count > 0
                && (string.IsNullOrEmpty(e.PropertyName)
                    || sortDescriptions.Any(s => s.PropertyName == e.PropertyName)))
            {
                DeferSort();
            }
        }
    }
    protected abstract void SortItems();
}
