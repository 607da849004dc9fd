/*
 * Turns aggregated call data into a displayable call-grid tree. Whenever the aggregation data or
 * the selected item factory changes, CombineLatest emits a new lazily evaluated tree factory. When
 * the tree is built, the factory waits for the aggregation result, creates an empty tree for its
 * database, lets the item factory populate the root, and then copies the collected column maximums
 * onto the tree.
 */
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.CallGrid;

internal partial class CallListTreeSource(
    CallGridTreeFactory treeFactory,
    ITreeListItemMenuProvider itemMenuProvider,
    ICallListAggregationSource aggregationSource
    ) : TreeListTreeSource, ICallListTreeSource
{
    #region Construction

    /// <summary>
    /// A delegate that creates an empty tree for a given database.
    /// </summary>
    private readonly CallGridTreeFactory treeFactory = treeFactory ?? throw new ArgumentNullException(nameof(treeFactory));
    private readonly ITreeListItemMenuProvider itemMenuProvider = itemMenuProvider ?? throw new ArgumentNullException(nameof(itemMenuProvider));
    private readonly ICallListAggregationSource aggregationSource = aggregationSource ?? throw new ArgumentNullException(nameof(aggregationSource));

    /// <summary>
    /// Set by the toolbar. While it is null, no tree is produced.
    /// </summary>
    [ObservableProperty]
    private ICallListItemFactory? itemFactory;

    #endregion

    #region Methods

    protected override IObservable<IAsyncData<ITreeListTree>> CreateDataObservable()
    {
        // CombineLatest emits only after both sources have produced a value, and then again on
        // every change of either one, so switching the factory rebuilds the tree from the latest
        // aggregation data.
        return Observable.CombineLatest(
            aggregationSource.Data,
            this.ObserveProperty(s => s.ItemFactory),
            (aggregationData, itemFactory) => AsyncData.FromFactory<ITreeListTree>((progress, cancellationToken) => CreateTreeAsync(aggregationData, itemFactory, progress, cancellationToken))
            );
    }

    private async Task<ITreeListTree?> CreateTreeAsync(
        IAsyncData<ICallListAggregationResult> aggregationData,
        ICallListItemFactory? itemFactory,
        IProgress<IProgressInfo>? progress,
        CancellationToken cancellationToken
        )
    {
        // A null tree, rather than an exception, is the result when no factory is selected yet.
        if (itemFactory == null)
        {
            return null;
        }

        // Consume aggregation data
        var aggregationResult = await aggregationData.GetValueAsync(progress, cancellationToken);
        // A null aggregation result likewise yields a null tree.
        if (aggregationResult == null)
        {
            return null;
        }

        // Create tree
        var tree = treeFactory(aggregationResult.DataState.Database);
        // The tree-level settings are applied before any items are created, because the items are
        // constructed against this tree.
        tree.TotalTime = aggregationResult.TotalTime;
        tree.ItemMenuProvider = itemMenuProvider;
        tree.IsTopLevelIndented = itemFactory.IsTopLevelIndented;

        // Create items
        var maximums = new CallGridMaximums();
        tree.RootItem = itemFactory.CreateRootItem(aggregationResult, tree, maximums);

        // Copy maximum values to tree
        maximums.CopyTo(tree);

        return tree;
    }

    #endregion
}
