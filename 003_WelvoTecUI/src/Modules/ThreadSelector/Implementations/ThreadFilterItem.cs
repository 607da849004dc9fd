using System.Collections.ObjectModel;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Nito.AsyncEx;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

/// <summary>
/// Tree item that represents a thread filter.
/// </summary>
internal partial class ThreadFilterItem : ThreadSelectorItem, IThreadFilterItem
{
    /// <summary>
    /// The mutable list is private; callers see it only through the read-only wrapper made in the
    /// constructor.
    /// </summary>
    private readonly BindableCollection<ITreeListItem> children = new();
    private readonly IThreadFilterItemStrategy strategy;
    private readonly object stateKey;

    /// <summary>
    /// The lock is created lazily on the first refresh, and every later refresh waits on it so that
    /// concurrent refreshes do not interleave.
    /// </summary>
    private AsyncLock? mutex;
    private int childrenLimit;
    private bool showNonMatchingChildren;

    /// <summary>
    /// Initializes a new instance of the <see cref="ThreadFilterItem" /> class.
    /// </summary>
    /// <param name="tree">The tree.</param>
    /// <param name="strategy">Thread filter item strategy</param>
    /// <param name="stateKey">Item state key.</param>
    public ThreadFilterItem(IThreadSelectorTree tree, IThreadFilterItemStrategy strategy, object stateKey) : base(tree, GetOptions(strategy ?? throw new ArgumentNullException(nameof(strategy))))
    {
        this.strategy = strategy;
        this.stateKey = stateKey ?? throw new ArgumentNullException(nameof(stateKey));
        this.Children = new ReadOnlyObservableCollection<ITreeListItem>(this.children);

        // Load item state.
        this.IsExpanded = GetPropertyState("IsExpanded", this.strategy.IsExpanded);
        // Saved tree state wins over the strategy defaults, so limits and visibility survive
        // rebuilding the tree.
        this.childrenLimit = GetPropertyState("ChildrenLimit", this.strategy.ChildrenLimit);
        this.showNonMatchingChildren = GetPropertyState("ShowNonMatchingChildren", this.strategy.ShowNonMatchingChildren);
    }

    /// <summary>
    /// Gets item options.
    /// </summary>
    /// <param name="strategy">Thread filter strategy.</param>
    private static TreeListItemOptions GetOptions(IThreadFilterItemStrategy strategy)
    {
        return strategy.CanHaveChildren ? TreeListItemOptions.CanHaveChildren : TreeListItemOptions.None;
    }

    /// <summary>
    /// Gets the children.
    /// </summary>
    public override IList<ITreeListItem> Children { get; }

    /// <summary>
    /// Creates tree icons.
    /// </summary>
    protected override IEnumerable<ITreeListIcon> CreateIcons()
    {
        return this.strategy.Icons;
    }

    /// <summary>
    /// Asynchronously loads the children.
    /// </summary>
    /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
    protected override async Task PerformLoadChildrenAsync(CancellationToken cancellationToken)
    {
        // Base loading runs first, then children are rebuilt under the lock.
        await base.PerformLoadChildrenAsync(cancellationToken);
        await this.RefreshChildrenAsync(cancellationToken);
    }

    /// <summary>
    /// Asynchronously refreshes children with <see cref="Tree"/> cancellation token.
    /// </summary>
    private async Task RefreshChildrenAsync()
    {
        // Refreshes started in the background use the tree's dispose token, so they stop when the
        // tree is disposed.
        await this.RefreshChildrenAsync(this.Tree.DisposeCancellationToken);
    }

    /// <summary>
    /// Asynchronously refreshes children.
    /// </summary>
    /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
    private async Task RefreshChildrenAsync(CancellationToken cancellationToken)
    {
        this.mutex ??= new AsyncLock();
        using IDisposable _ = await this.mutex.LockAsync(cancellationToken);
        
        // Refresh children.
        bool showNonMatchingChildren = this.ShowNonMatchingChildren;
        // Values are copied before the await, so one refresh uses a consistent pair even if the
        // properties change during the await.
        int childrenLimit = this.ChildrenLimit;
        // Notifications are deferred while the list is cleared and refilled, so the tree sees one
        // change instead of many.
        IThreadSelectorItem[] childrenItems = await this.strategy.CreateChildrenAsync(showNonMatchingChildren, childrenLimit, cancellationToken);
        using IDisposable __ = this.children.DeferNotifications();
        this.children.Clear();
        this.children.AddRange(childrenItems);

        // Show more children item
        if (childrenItems.Length == childrenLimit && !string.IsNullOrEmpty(this.strategy.ShowMoreChildrenName))
        {
            // When the result count equals the limit, there may be more children. Expanding this
            // item raises the limit by one strategy step, for example 15 to 30.
            var metaItem = new MetaThreadSelectorItem(this.Tree, () => this.ChildrenLimit += this.strategy.ChildrenLimit)
            {
                Name = this.strategy.ShowMoreChildrenName
            };

            this.children.Add(metaItem);
        }

        // Show non-matching children item
        if (!string.IsNullOrEmpty(this.Tree.SearchText) && !showNonMatchingChildren && !string.IsNullOrEmpty(this.strategy.ShowNonMatchingChildrenName))
        {
            // This item is offered only while a search is active and non-matching children are
            // still hidden.
            var metaItem = new MetaThreadSelectorItem(this.Tree, () => this.ShowNonMatchingChildren = true)
            {
                Name = this.strategy.ShowNonMatchingChildrenName
            };

            this.children.Add(metaItem);
        }
    }

    /// <summary>
    /// Adds the filter to the filter builder.
    /// </summary>
    /// <param name="filterBuilder">The filter builder.</param>
    public void BuildFilter(IThreadFilterBuilder filterBuilder)
    {
        ArgumentNullException.ThrowIfNull(filterBuilder);
        
        this.strategy.BuildFilter(filterBuilder);
    }

    /// <summary>
    /// Gets thread filter state property.
    /// </summary>
    /// <typeparam name="T">Type of the property</typeparam>
    /// <param name="propertyName">Property name.</param>
    /// <param name="defaultValue">Default value for initialization.</param>
    private T GetPropertyState<T>(string propertyName, T defaultValue)
    {
        object propertyKey = this.GetPropertyStateKey(propertyName);
        // The tree's state holds per-item values keyed by (stateKey, property name).
        return this.Tree.State.GetValue(propertyKey, defaultValue);
    }

    /// <summary>
    /// Sets thread filter state property.
    /// </summary>
    /// <typeparam name="T">Type of the property</typeparam>
    /// <param name="propertyName">Property name.</param>
    /// <param name="value">Property value.</param>
    /// <param name="defaultValue">The default value to reset the state.</param>
    private void SetPropertyState<T>(string propertyName, T value, T defaultValue)
    {
        object propertyKey = this.GetPropertyStateKey(propertyName);
        // The default value is passed so that the state store can reset its entry when the value
        // returns to the default.
        this.Tree.State.SetValue(propertyKey, value, defaultValue);
    }

    /// <summary>
    /// Gets the state key for a thread filter property.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    private object GetPropertyStateKey(string propertyName)
    {
        // Combines item key with property name.
        return Tuple.Create(this.stateKey, propertyName);
    }

    /// <summary>
    /// Called when <see cref="ITreeListItem.IsExpanded"/> changes.
    /// </summary>
    protected override void OnIsExpandedChanged()
    {
        base.OnIsExpandedChanged();
        this.SetPropertyState("IsExpanded", this.IsExpanded, this.strategy.IsExpanded);
    }

    /// <summary>
    /// Gets the number by which the number of children is limited.
    /// </summary>
    public int ChildrenLimit
    {
        get => this.childrenLimit;
        // Changing the limit saves it to the tree state and starts a refresh that does not wait
        // for completion.
        private set => this.SetProperty(this.childrenLimit, value, newValue =>
        {
            this.childrenLimit = newValue;
            this.OnChildrenLimitChanged();
        });
    }

    /// <summary>
    /// Called when <see cref="ChildrenLimit"/> changes.
    /// </summary>
    private void OnChildrenLimitChanged()
    {
        this.SetPropertyState("ChildrenLimit", this.ChildrenLimit, this.strategy.ChildrenLimit);
        Async.Begin(this.RefreshChildrenAsync);
    }

    /// <summary>
    /// Gets a value which indicates whether non-matching children should be shown.
    /// </summary>
    public bool ShowNonMatchingChildren
    {
        get => this.showNonMatchingChildren;
        private set => this.SetProperty(this.showNonMatchingChildren, value, newValue =>
        {
            this.showNonMatchingChildren = newValue;
            this.OnShowNonMatchingChildrenChanged();
        });
    }

    /// <summary>
    /// Called when <see cref="ShowNonMatchingChildren"/> changes.
    /// </summary>
    private void OnShowNonMatchingChildrenChanged()
    {
        this.SetPropertyState("ShowNonMatchingChildren", this.ShowNonMatchingChildren, this.strategy.ShowNonMatchingChildren);
        Async.Begin(this.RefreshChildrenAsync);
    }

    /// <summary>
    /// Gets the default action command.
    /// </summary>
    public override ICommand DefaultActionCommand => this.FilterCommand;

    /// <summary>
    /// Asynchronously performs this action.
    /// </summary>
    /// <param name="cancellationToken">Token to monitor for cancellation requests.</param>
    [RelayCommand]
    private async Task FilterAsync(CancellationToken cancellationToken = default)
    {
        // The filter is built from this item's strategy against the current tree database.
        IThreadFilterBuilder filterBuilder = this.Tree.ThreadFilterService.CreateFilterBuilder(this.Tree.Database);
        this.BuildFilter(filterBuilder);

        try
        {
            // A cancelled filter build is ignored and leaves the current thread filter unchanged.
            this.Tree.ThreadFilterService.ThreadFilter = await filterBuilder.CreateFilterAsync(cancellationToken);
        }
        catch (OperationCanceledException)
        {
        }
    }
}
