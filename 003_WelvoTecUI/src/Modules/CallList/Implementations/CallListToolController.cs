/*
 * Sets up and drives the three call-list tool windows. A main methods list and a main types list
 * share one unscoped aggregation source. A contextual list starts without data and is filled on
 * demand. On activation the controller builds the lists and then subscribes to database changes,
 * which reset the main lists and close the contextual one. It also subscribes to
 * ViewSubtreeMethodsMessage, which points the contextual list at the subtree rooted at a given
 * call tree node.
 */
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallList.Implementations.Aggregation;
using WelvoTec.UI.Modules.CallList.Implementations.CallGrid;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;
using WelvoTec.UI.Modules.CallList.Messages;
using WelvoTec.UI.Modules.CallList.Views;
using WelvoTec.UI.Modules.Data.Implementations;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations;

internal class CallListToolController(
    IServiceProvider services,
    object serviceKey,
    object mainCallListServiceKey,
    object mainTypeListServiceKey,
    object contextualCallListServiceKey
    ) : CallGridToolController(services, serviceKey), ICallListToolController
{
    #region Construction/Disposal

    private readonly object mainCallListServiceKey = mainCallListServiceKey ?? throw new ArgumentNullException(nameof(mainCallListServiceKey));
    private readonly object mainTypeListServiceKey = mainTypeListServiceKey ?? throw new ArgumentNullException(nameof(mainTypeListServiceKey));
    private readonly object contextualCallListServiceKey = contextualCallListServiceKey ?? throw new ArgumentNullException(nameof(contextualCallListServiceKey));

    /// <summary>
    /// Holds the message subscription made in OnActivated.
    /// </summary>
    private readonly CompositeDisposable disposables = [];

    protected override void OnActivated()
    {
        base.OnActivated();

        // Default options, so both main lists aggregate the whole database from this single shared
        // source.
        var aggregationSource = CreateAggregationSource(new CallListOptions());

        CreateMainCallList(aggregationSource);
        CreateMainTypeList(aggregationSource);
        CreateContextualCallList();

        // When the database changes, reset all call lists because they might not be valid anymore
        // (e.g. tool bar root call tree node id or selected filter)
        // This has to be performed after the tree sources because their aggregation sources
        // will detect the database change as well.
        Services.GetRequiredService<ISessionService>().AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);

        // Each ViewSubtreeMethodsMessage is handed to ViewSubtreeMethodsAsync through DoLatest,
        // together with a cancellation token.
        disposables.Add(
            Messenger
                .CreateObservable<ViewSubtreeMethodsMessage>()
                .DoLatest(ViewSubtreeMethodsAsync)
                .Subscribe()
            );
    }

    private void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Reset selects each toolbar's first factory and clears its search. The tree sources
        // themselves are kept.
        mainCallList?.ToolBar.Reset();
        mainTypeList?.ToolBar.Reset();

        // This is important to avoid strange behavior
        // (definitely bugfree and logical, of course..). 
        // We have to close it instead of reset it.
        if (contextualCallList != null)
        {
            contextualCallList.IsOpen = false;
        }
    }

    #endregion

    #region Create list

    private ICallListToolBarViewModel CreateToolBarViewModel(IEnumerable<ICallListItemFactory> itemFactories)
    {
        // A new toolbar is resolved for each list, so the lists do not share a selection or search
        // state.
        var toolBar = Services.GetRequiredService<ICallListToolBarViewModel>();
        toolBar.ItemFactories.AddRange(itemFactories);
        // Set selected item factory when item factories are available
        toolBar.SelectedItemFactory = toolBar.ItemFactories.FirstOrDefault();

        return toolBar;
    }

    /// <summary>
    /// Every list sorts by TimeWithoutChildren, highest first, by default.
    /// </summary>
    protected override ICallGridViewModel CreateGridViewModel(object? serviceKey = null)
    {
        var callGrid = base.CreateGridViewModel(serviceKey);

        callGrid.SortDescriptions.AddDescending(nameof(CallGridItem.TimeWithoutChildren));

        return callGrid;
    }

    private ICallListToolViewModel CreateToolViewModel(ICallListToolBarViewModel toolBar, ICallGridViewModel callGrid)
    {
        var toolViewModel = ActivatorUtilities.CreateInstance<CallListToolViewModel>(Services, toolBar, callGrid);
        toolViewModel.DockState = ActiproSoftware.Windows.Controls.Docking.DockingWindowState.Document;
        return toolViewModel;
    }

    /// <summary>
    /// The order matters here. The tool view model links the toolbar to the grid, and the view is
    /// created around that view model before it is registered as a tool.
    /// </summary>
    private ICallListToolViewModel CreateList(object? serviceKey, IEnumerable<ICallListItemFactory> itemFactories)
    {
        var toolBar = CreateToolBarViewModel(itemFactories);
        var callGrid = CreateGridViewModel(serviceKey);
        var callListToolViewModel = CreateToolViewModel(toolBar, callGrid);
        var callListToolView = ActivatorUtilities.CreateInstance<CallListToolView>(Services, callListToolViewModel);

        AddTool(callListToolView);

        return callListToolViewModel;
    }

    private void CreateMainCallList(ICallListAggregationSource aggregationSource)
    {
        // A single factory, so this list always shows calls.
        var callList = CreateList(mainCallListServiceKey, [GetCallItemFactory()]);
        callList.SerializationId = "MainCallList";
        callList.Title = Strings.Methods;
        callList.IsOpenByDefault = true;
        // The Index values 1 and 2 order the two main lists.
        callList.Index = 1;
        // This tree source shares the aggregation source with the main type list.
        callList.CallGrid.TreeSource = CreateTreeSource(aggregationSource);

        this.mainCallList = callList;
    }

    private void CreateMainTypeList(ICallListAggregationSource aggregationSource)
    {
        var callList = CreateList(mainTypeListServiceKey, [GetTypeItemFactory()]);
        callList.SerializationId = "MainTypeList";
        callList.Title = Strings.Types;
        callList.IsOpenByDefault = true;
        callList.Index = 2;
        callList.CallGrid.TreeSource = CreateTreeSource(aggregationSource);

        this.mainTypeList = callList;
    }

    private void CreateContextualCallList()
    {
        // Both factories are offered here. Call is listed first, so it is what Reset selects.
        var callList = CreateList(contextualCallListServiceKey, [GetCallItemFactory(), GetTypeItemFactory()]);
        callList.SerializationId = "ContextualCallList";
        // Unlike the main lists, this list sets no Index or IsOpenByDefault, and it can be closed.
        // It has no tree source until a message arrives.
        callList.CanClose = true;

        this.contextualCallList = callList;
    }

    #endregion

    #region Tree list actions

    private ICallListToolViewModel? mainCallList, mainTypeList, contextualCallList;

    private async Task ViewSubtreeMethodsAsync(ViewSubtreeMethodsMessage message, CancellationToken cancellationToken)
    {
        if (contextualCallList == null)
        {
            return;
        }

        // The root node is resolved on the message's own database, so the title matches the data
        // being shown.
        var callInfo = await message.Database.InvokeAsync(
                context =>
                {
                    var callTreeNode = context.CallTreeNodes.GetNode(message.RootCallTreeNodeId);
                    return context.CallInfos.GetCallInfo(callTreeNode);
                },
                cancellationToken
            );

        contextualCallList.Title = string.Format(Strings.ContextualCallListTitle, callInfo.Name);

        // DatabaseDependent ties the root node id to the database it belongs to.
        var aggregationSource = CreateAggregationSource(new CallListOptions { RootCallTreeNodeId = new DatabaseDependent<long>(message.Database, message.RootCallTreeNodeId) });
        contextualCallList.CallGrid.TreeSource = CreateTreeSource(aggregationSource);

        // This runs after the tree source is assigned. The new source first receives the old
        // selection, and Reset then switches it to the first factory and clears the search.
        contextualCallList.ToolBar.Reset();
        contextualCallList.IsActive = true;
    }

    #endregion

    #region Factories

    private ICallListItemFactory GetCallItemFactory()
    {
        return Services.GetRequiredService<CallCallListItemFactory>();
    }

    private ICallListItemFactory GetTypeItemFactory()
    {
        return Services.GetRequiredService<TypeCallListItemFactory>();
    }

    private ICallListAggregationSource CreateAggregationSource(ICallListOptions options)
    {
        return ActivatorUtilities.CreateInstance<CallListAggregationSource>(Services, options);
    }

    private ICallListTreeSource CreateTreeSource(ICallListAggregationSource aggregationSource)
    {
        return ActivatorUtilities.CreateInstance<CallListTreeSource>(Services, GetItemMenuProvider(), aggregationSource);
    }

    #endregion

    #region ICallListToolController members

    /// <summary>
    /// Explicit implementation that only forwards to the inherited IsActive.
    /// </summary>
    bool ICallListToolController.IsActive
    {
        get => IsActive;
        set => IsActive = value;
    }

    #endregion
}
