/*
 * Builds one timeline item asynchronously from a session database alone, with no keys or ids.
 */
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Interfaces.Composition;

internal interface ITotalItemFactory
{
  Task<ITimelineItem> CreateItemAsync(ISessionDatabase database, CancellationToken cancellationToken = default);
}
