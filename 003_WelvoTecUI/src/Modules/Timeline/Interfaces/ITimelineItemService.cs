/*
 * Holds the root timeline item and accepts a cancellable async factory for the contextual item.
 */
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Interfaces;

internal interface ITimelineItemService
{
  ITimelineItem RootItem { get; }
  void SetContextualItem(Func<CancellationToken, Task<ITimelineItem>> itemFactory);
}
