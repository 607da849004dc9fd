using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

/// <summary>
/// Provides an implementation of <see cref="ITreeListTree" /> that supports typed root items.
/// </summary>
internal abstract class TreeListTree : ObservableObject, ITreeListTree, ITreeListSortable, IDisposable
{
    private readonly IDeferService deferService;
    /// <summary>
    /// Created with the tree and canceled once on dispose, so loads started through
    /// DisposeCancellationToken can stop when the tree goes away.
    /// </summary>
    private readonly CancellationTokenSource disposeCts = new();
    private bool disposed;

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeListTree" /> class.
    /// </summary>
    /// <param name="deferService">The defer service to defer actions to the UI thread.</param>
    /// <exception cref="ArgumentNullException"><paramref name="deferService" /> is <see langword="null" />.</exception>
    protected TreeListTree(IDeferService deferService)
    {
        this.deferService = deferService ?? throw new ArgumentNullException(nameof(deferService));
    }

    /// <summary>
    /// Gets a list of behaviors assigned to the tree.
    /// </summary>
    public IList<ITreeListBehavior> Behaviors { get; } = new ObservableCollection<ITreeListBehavior>();

    /// <inheritdoc />
    [field: MaybeNull, AllowNull]
    public ITreeListViewModel? ViewModel
    {
        get => field;
        set
        {
            if (!EqualityComparer<ITreeListViewModel>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnPropertyChanged();
            }
        }
    }

    /// <inheritdoc />
    [field: MaybeNull, AllowNull]
    public ITreeListItemMenuProvider? ItemMenuProvider
    {
        get => field;
        set
        {
            // Comparer type is nullable here, matching the nullable property; for reference types
            // this behaves the same as the non-nullable form.
            if (!EqualityComparer<ITreeListItemMenuProvider?>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnPropertyChanged();
            }
        }
    }

    /// <summary>
    /// Gets a token that is canceled when <see cref="Dispose" /> is called.
    /// </summary>
    public CancellationToken DisposeCancellationToken => disposeCts.Token;

    /// <summary>
    /// Gets the selection model used by the tree.
    /// </summary>
    public ITreeListSelection Selection { get; } = new TreeListSelection();

    /// <summary>
    /// Gets a collection of sorting descriptions that decide how to sort child items.
    /// </summary>
    public IBindableList<SortDescription> SortDescriptions { get; } = new BindableSortDescriptionCollection();

    /// <inheritdoc />
    [field: MaybeNull, AllowNull]
    public IComparer<ITreeListItem>? SortComparer
    {
        get => field;
        set
        {
            if (!EqualityComparer<IComparer<ITreeListItem>?>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnPropertyChanged();
            }
        }
    }

    /// <inheritdoc />
    [field: MaybeNull, AllowNull]
    public ITreeListItem RootItem
    {
        // Holds null until first assigned, although the property type is non-nullable; the field
        // attributes allow that.
        get => field;
        set
        {
            if (!EqualityComparer<ITreeListItem>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnPropertyChanged();
            }
        }
    }

    /// <inheritdoc />
    public bool IsTopLevelIndented
    {
        get;
        set
        {
            if (!EqualityComparer<bool>.Default.Equals(field, value))
            {
                OnPropertyChanging();
                field = value;
                OnPropertyChanged();
            }
        }
    } = true;

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <inheritdoc cref="IDisposable.Dispose" />
    protected virtual void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls no-ops, so the token source is canceled at most once.
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            // Canceled only on an explicit dispose, never from a finalizer path, since the token
            // source is a managed object.
            disposeCts.Cancel();
        }

        // Set on both paths so CheckDisposed throws from here on.
        disposed = true;
    }

    /// <summary>
    /// Throws an exception if <see cref="Dispose" /> has been called.
    /// </summary>
    protected void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    /// <summary>
    /// Executes the given action on the current dispatcher.
    /// </summary>
    /// <param name="action">The action to execute.</param>
    public void Defer(Action action)
    {
        ArgumentNullException.ThrowIfNull(action);

        // Runs the action through the defer service, which queues work for the UI thread, so
        // callers on worker threads can update bound state.
        deferService.Defer(action);
    }
}
