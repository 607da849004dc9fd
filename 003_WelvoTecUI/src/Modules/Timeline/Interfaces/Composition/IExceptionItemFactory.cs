/*
 * Builds a timeline item asynchronously from a session database, exception item keys, a name and
 * description, call tree node ids and exception description ids.
 */
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Implementations.Composition.Exceptions;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Interfaces.Composition;

internal interface IExceptionItemFactory
{
  Task<ITimelineItem> CreateItemAsync(ISessionDatabase database, ExceptionItemKeys keys, string name, string description, IEnumerable<long> callTreeNodeIds, IEnumerable<long> exceptionDescriptionIds, CancellationToken cancellationToken = default);
}
