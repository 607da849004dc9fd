/*
 * A call-tree node that extends a call grid item with a node id, lazily built children, a hot-path
 * icon, a significance flag, and helpers that expand the tree toward expensive calls or toward a
 * target node. The icon and IsSignificant both compare the node's inclusive time against a share
 * of the tree's total time. They are recomputed when the node's time changes or when the tree's
 * display time type or total time changes. The expansion helpers run inside the tree's loading
 * scope, load children on demand, and set IsExpanded as they go.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Views;
using WelvoTec.UI.Modules.CallList.Messages;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal partial class CallCallTreeItem : CallCallGridItem, ICallCallTreeItem
{
    private readonly ICallTreeItemProvider itemProvider;
    /// <summary>
    /// Stays null until Children is first read, so ExpandExpensiveCallsAsync checks it again after
    /// loading.
    /// </summary>
    private CallTreeChildrenCollection? children;

    public CallCallTreeItem(ICallTreeTree tree, long nodeId, ICallTreeItemProvider itemProvider)
        : base(tree, TreeListItemOptions.CanHaveChildren)
    {
        this.itemProvider = itemProvider ?? throw new ArgumentNullException(nameof(itemProvider));
        NodeId = nodeId;
        NonRecursiveNodeIds.Add(nodeId);

        // The display time type and total time set the thresholds for icons and significance, so
        // changes on the tree must reach every item.
        Tree.PropertyChanged += Tree_PropertyChanged;

        HasCollapseAll = true;
        HasCollapseDescendants = true;
        HasCollapseSiblings = true;
        HasCollapseOthers = true;
    }

    public new ICallTreeTree Tree => (ICallTreeTree)base.Tree;

    #region CallItem

    public long NodeId { get; }

    [ObservableProperty]
    public partial bool IsSelectedStack { get; set; }

    private void Tree_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.IsPropertyChanged(nameof(ICallTreeTree.DisplayTimeType))
            || e.IsPropertyChanged(nameof(ICallTreeTree.TotalTime)))
        {
            InvalidateIcons();
            RefreshIsSignificant();
        }
    }

    protected override void OnTimeWithChildrenChanged()
    {
        base.OnTimeWithChildrenChanged();

        InvalidateIcons();
        RefreshIsSignificant();
    }

    protected override IEnumerable<ITreeListIcon> CreateIcons()
    {
        var icons = base.CreateIcons();

        if (TimeWithChildren != null)
        {
            var timeType = Tree.DisplayTimeType;
            var time = TimeWithChildren.Value.GetTimeType(timeType);
            var totalTime = Tree.TotalTime.GetTimeType(timeType);

            // Hot means at least 10% of the tree total in the displayed time type. For example,
            // with a 200 ms total the threshold is 20 ms, so a node at 25 ms gets the icon. With a
            // zero total nothing qualifies.
            if (IsExpensive(time, totalTime * 0.10))
                icons = icons.Append(new TreeListIcon(CallResourceKeys.HotIcon, Strings.HotPath));
        }

        return icons;
    }

    [ObservableProperty]
    public partial bool IsSignificant { get; private set; }

    private void RefreshIsSignificant()
    {
        if (TimeWithChildren == null)
        {
            IsSignificant = false;
            return;
        }

        var timeType = Tree.DisplayTimeType;
        var time = TimeWithChildren.Value.GetTimeType(timeType);
        var totalTime = Tree.TotalTime.GetTimeType(timeType);
        // Significance uses a 1% share. For example, a 500 ms total makes anything from 5 ms
        // upward significant.
        double percentage = 0.01;

        IsSignificant = IsExpensive(time, totalTime * percentage);
    }

    #endregion

    #region IListItem

    /// <summary>
    /// Built on first access, so children are not created for nodes that are never opened.
    /// </summary>
    public override IList<ITreeListItem> Children => children ??= new CallTreeChildrenCollection(this, itemProvider);

    #endregion

    #region Implementation

    /// <summary>
    /// A cancelled expansion ends quietly instead of surfacing as a command failure.
    /// </summary>
    [RelayCommand]
    private async Task OnExpandExpensiveCallsAsync(CancellationToken cancellationToken)
    {
        try
        {
            await ExpandExpensiveCallsAsync(cancellationToken);
        }
        catch (OperationCanceledException)
        {
        }
    }

    public async Task ExpandExpensiveCallsAsync(CancellationToken cancellationToken = default)
        => await ExpandExpensiveCallsAsync(30, cancellationToken);

    /// <summary>
    /// From a root call the threshold is 10% of the whole tree's time; from any other item it is
    /// 10% of that item's own inclusive time. The default depth is 30 levels.
    /// </summary>
    public async Task ExpandExpensiveCallsAsync(int levels, CancellationToken cancellationToken = default)
    {
        if (levels < 1 || TimeWithChildren == null)
            return;

        var expensiveTime = this.CallInfo is RootCallInfo ? Tree.TotalTime : TimeWithChildren.Value;
        expensiveTime *= 0.10;

        await ExpandExpensiveCallsAsync(levels, expensiveTime, cancellationToken);
    }

    /// <summary>
    /// A zero threshold never matches, so empty totals expand and mark nothing.
    /// </summary>
    private static bool IsExpensive(PreciseTimeSpan itemTime, PreciseTimeSpan expensiveTime)
        => itemTime >= expensiveTime && expensiveTime > PreciseTimeSpan.Zero;

    /// <summary>
    /// Recursive step. The threshold is fixed at the top call and passed down unchanged. An item
    /// expands if its CPU, blocking or total time reaches the matching component of the threshold.
    /// levels counts this item, so at 1 the item is expanded but its children are not loaded.
    /// Siblings are processed concurrently through Task.WhenAll.
    /// </summary>
    public async Task ExpandExpensiveCallsAsync(
        int levels,
        ProfilerTimeSpan expensiveTime,
        CancellationToken cancellationToken = default)
    {
        if (levels < 1 || TimeWithChildren == null)
            return;

        var timeWithChildren = TimeWithChildren.Value;
        if (IsExpensive(timeWithChildren.CpuTime, expensiveTime.CpuTime)
            || IsExpensive(timeWithChildren.BlockingTime, expensiveTime.BlockingTime)
            || IsExpensive(timeWithChildren.TotalTime, expensiveTime.TotalTime))
        {
            var childLevels = levels - 1;
            if (childLevels > 0)
            {
                await using (await Tree.BeginLoadingAsync(cancellationToken))
                {
                    if (!ChildrenLoaded)
                        await LoadChildrenAsync(cancellationToken);

                    if (children != null)
                    {
                        await Task.WhenAll(children.CallItems.Select(child => child.ExpandExpensiveCallsAsync(childLevels, expensiveTime, cancellationToken)));
                    }
                }
            }

            // Expansion happens after the subtree below has been processed.
            IsExpanded = true;
        }
    }

    [RelayCommand]
    public void ViewSubtreeMethods()
        => Tree.Messenger.Send(new ViewSubtreeMethodsMessage(Tree.Database, NodeId));

    /// <summary>
    /// Returns this item if it is already the target. Otherwise it fetches the node-id path from
    /// this node, walks it by loading children step by step, and returns the deepest item reached.
    /// If an id is missing among the loaded children, the walk stops there.
    /// </summary>
    public async Task<ICallCallTreeItem?> ExpandPathAsync(long targetNodeId, CancellationToken cancellationToken = default)
    {
        if (NodeId == targetNodeId)
            return this;

        // Linked so that disposing the tree also cancels the walk.
        using var treeCancellationSource = CancellationTokenSource.CreateLinkedTokenSource(
            cancellationToken,
            Tree.DisposeCancellationToken);

        await using (await Tree.BeginLoadingAsync(treeCancellationSource.Token))
        {
            long[] childNodeIds;
            // The load context lock is held only for the path query and is released before any
            // children are loaded.
            using (await Tree.LoadContext.LockAsync(treeCancellationSource.Token))
            {
                childNodeIds = await Tree.LoadContext.Connection.InvokeAsync(database =>
                        database.CallTreeNodes.GetPath(targetNodeId, startNodeId: NodeId),
                    treeCancellationSource.Token);
            }

            ICallCallTreeItem item = this;
            for (var i = 0; i < childNodeIds.Length; i++)
            {
                if (!item.ChildrenLoaded)
                    await item.LoadChildrenAsync(treeCancellationSource.Token);

                var childNodeId = childNodeIds[i];
                // Each path id is looked up among the current item's loaded call children. The
                // grouping node is not searched.
                var childItem = (item.Children as CallTreeChildrenCollection)?
                    .CallItems
                    .FirstOrDefault(c => c.NodeId == childNodeId);

                if (childItem is null)
                    break;

                item = childItem;

                if (item.NodeId == targetNodeId)
                    break;
            }

            // Walks Parent links from the found item up to this item, expanding every ancestor
            // including this one but not the found item. For example, on the path this→A→B, A and
            // this are expanded while B stays as it is.
            ITreeListItem? child = item;
            do
            {
                if (child != item)
                    child.IsExpanded = true;

                if (child == this)
                    break;

                child = child.Parent;
            }
            while (child != null);

            return item;
        }
    }

    #endregion
}
