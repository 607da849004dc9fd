/*
 * Builds a timeline item asynchronously from a session database, call item keys, a name and
 * description, and call tree node ids split into non-recursive and recursive sets.
 */
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Calls;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Interfaces.Composition;

internal interface ICallItemFactory
{
  Task<ITimelineItem> CreateItemAsync(ISessionDatabase database, CallItemKeys keys, string name, string description, IEnumerable<long> nonRecursiveCallTreeNodeIds, IEnumerable<long> recursiveCallTreeNodeIds, CancellationToken cancellationToken = default);
}
