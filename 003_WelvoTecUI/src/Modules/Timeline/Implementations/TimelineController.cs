/*
 * Receives messenger requests to show selected calls or exceptions on the timeline. It turns each
 * request into the contextual timeline item, or clears that item when the request selects nothing.
 * Building the item is deferred: the item service gets a factory that takes a cancellation token
 * and calls the matching composition factory with a fixed key, title and description. As an
 * ObservableRecipient, the controller gets messages only while IsActive is true; the toolkit
 * registers its IRecipient handlers on activation and unregisters them on deactivation.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using WelvoTec.UI.Modules.Timeline.Messages;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineController : ObservableRecipient, ITimelineController,
    IRecipient<ShowCallTimelineMessage>,
    IRecipient<ShowExceptionTimelineMessage>
{
    private readonly Interfaces.Composition.ICallItemFactory callItemFactory;
    private readonly Interfaces.Composition.IExceptionItemFactory exceptionItemFactory;
    private readonly ITimelineItemService timelineItemService;

    public TimelineController(
        IMessenger messenger,
        Interfaces.Composition.ICallItemFactory callItemFactory,
        Interfaces.Composition.IExceptionItemFactory exceptionItemFactory,
        ITimelineItemService timelineItemService)
        : base(messenger)
    {
        this.callItemFactory = callItemFactory ?? throw new ArgumentNullException(nameof(callItemFactory));
        this.exceptionItemFactory = exceptionItemFactory ?? throw new ArgumentNullException(nameof(exceptionItemFactory));
        this.timelineItemService = timelineItemService ?? throw new ArgumentNullException(nameof(timelineItemService));
    }

    public void Receive(ShowCallTimelineMessage message)
    {
        // A call request counts as empty only when both the non-recursive and the recursive node
        // lists are empty; either list alone is enough to build an item.
        var isEmpty = message.NonRecursiveCallTreeNodeIds.Count == 0 && message.RecursiveCallTreeNodeIds.Count == 0;
        // Passing null clears the contextual item. Otherwise the lambda captures the message, and
        // the item service decides when to run it and with which token.
        timelineItemService.SetContextualItem(isEmpty ? null : cancellationToken => CreateSelectedCallItemAsync(message, cancellationToken));
    }

    public void Receive(ShowExceptionTimelineMessage message)
    {
        // Unlike calls, an exception request needs both call tree nodes and exception
        // descriptions, so either list being empty clears the item.
        var isEmpty = message.CallTreeNodeIds.Count == 0 || message.ExceptionDescriptionIds.Count == 0;
        timelineItemService.SetContextualItem(isEmpty ? null : cancellationToken => CreateSelectedExceptionItemAsync(message, cancellationToken));
    }

    private async Task<Interfaces.Items.ITimelineItem> CreateSelectedCallItemAsync(ShowCallTimelineMessage message, CancellationToken cancellationToken)
    {
        return await callItemFactory.CreateItemAsync(
            message.Database,
            TimelineItemKeys.SelectedCall,
            Strings.SelectedCallTimelineGroupTitle,
            Strings.SelectedCallTimelineGroupDescription,
            message.NonRecursiveCallTreeNodeIds,
            message.RecursiveCallTreeNodeIds,
            cancellationToken);
    }

    private async Task<Interfaces.Items.ITimelineItem> CreateSelectedExceptionItemAsync(ShowExceptionTimelineMessage message, CancellationToken cancellationToken)
    {
        return await exceptionItemFactory.CreateItemAsync(
            message.Database,
            TimelineItemKeys.SelectedException,
            Strings.SelectedExceptionTimelineGroupTitle,
            Strings.SelectedExceptionTimelineGroupDescription,
            message.CallTreeNodeIds,
            message.ExceptionDescriptionIds,
            cancellationToken);
    }

    /// <summary>
    /// Explicit interface property that forwards to the toolkit's IsActive, so setting it through
    /// ITimelineController switches message registration on or off.
    /// </summary>
    bool ITimelineController.IsActive 
    {
        get => IsActive; 
        set => IsActive = value;
    }
}
