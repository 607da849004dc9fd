/*
 * Owns the root timeline group and keeps at most two children under it: the session's total item,
 * preferred at index 0, and a contextual item, preferred at index 1. A database change clears both
 * and then builds a new total item. Contextual item factories from SetContextualItem go through a
 * subject that drops consecutive duplicates. Each factory is then run with a cancellation token,
 * and its result replaces the contextual slot. Both pipelines end in SetItem, which removes the
 * old child and inserts the new one.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition;
using WelvoTec.UI.Modules.Timeline.Implementations.Items;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineItemService : ITimelineItemService
{
    private readonly ISessionService sessionService;
    private readonly ITotalItemFactory totalItemFactory;
    private readonly ITimelineItemContext itemContext;
    /// <summary>
    /// Carries contextual item factories; a null value means the contextual item should be removed.
    /// </summary>
    private readonly Subject<Func<CancellationToken, Task<ITimelineItem>>> contextualItemFactorySubject = new();
    private ITimelineItem? totalItem;
    private ITimelineItem? contextualItem;

    public TimelineItemService(
        ISessionService sessionService,
        ITimelinePlotService plotService,
        ITotalItemFactory totalItemFactory)
    {
        ArgumentNullException.ThrowIfNull(plotService);

        this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
        this.totalItemFactory = totalItemFactory ?? throw new ArgumentNullException(nameof(totalItemFactory));
        this.itemContext = new TimelineItemContext(plotService.Plots);
        RootItem = new TimelineGroup(TimelineItemKeys.Root, "Root", new TimelineGroupSettings { IsExpanded = true });
        RootItem.Attach(this.itemContext);

        sessionService.ObserveProperty(s => s.Database)
            .DistinctUntilChanged()
            .DoLatest(SetDefaultItemsAsync)
            .Subscribe();

        contextualItemFactorySubject
            .DistinctUntilChanged()
            .DoLatest(SetContextualItemAsync)
            .Subscribe();
    }

    public ITimelineItem RootItem { get; }

    private void SetTotalItem(ITimelineItem? value) => SetItem(ref totalItem, value, 0);
    private void SetContextualItem(ITimelineItem? value) => SetItem(ref contextualItem, value, 1);

    private async Task SetDefaultItemsAsync(ISessionDatabase? database, CancellationToken cancellationToken)
    {
        SetTotalItem(null);
        // Clears the contextual item through the same subject pipeline that SetContextualItem
        // uses, rather than by calling SetItem directly.
        contextualItemFactorySubject.OnNext(null);

        if (database != null)
        {
            var totalItem = await totalItemFactory.CreateItemAsync(database, cancellationToken);
            // A cancelled build never attaches its total item.
            cancellationToken.ThrowIfCancellationRequested();
            SetTotalItem(totalItem);
        }
    }

    public void SetContextualItem(Func<CancellationToken, Task<ITimelineItem>>? itemFactory)
    {
        // A null factory is always accepted so the item can be cleared; a real factory is dropped
        // while no database is open.
        if (itemFactory == null || sessionService.Database != null)
        {
            contextualItemFactorySubject.OnNext(itemFactory);
        }
    }

    private async Task SetContextualItemAsync(Func<CancellationToken, Task<ITimelineItem>>? itemFactory, CancellationToken cancellationToken)
    {
        var item = itemFactory != null ? await itemFactory(cancellationToken) : null;
        cancellationToken.ThrowIfCancellationRequested();
        SetContextualItem(item);
    }

    /// <summary>
    /// Replaces one slot's child in RootItem.Items and updates the slot field through the ref. For
    /// example, with no total item, the contextual item goes to min(1, 0) = 0; a later total item
    /// inserted at 0 pushes it to index 1.
    /// </summary>
    private void SetItem(ref ITimelineItem? oldItem, ITimelineItem? newItem, int index)
    {
        // The same reference, or null replacing null, leaves the collection untouched.
        if (oldItem == newItem)
        {
            return;
        }

        var items = RootItem.Items;
        if (oldItem != null)
        {
            items.Remove(oldItem);
        }

        if (newItem != null)
        {
            items.Insert(Math.Min(index, items.Count), newItem);
        }

        oldItem = newItem;
    }
}
