/*
 * Walks the call tree, optionally from a given node id, honouring cancellation.
 */
using System.Threading;

using WelvoTec.Foundation.Data.Calls;

namespace WelvoTec.Foundation.Data.Reading;

public interface ICallTreeVisitor
{
    void Visit(long? callTreeNodeId = null, CancellationToken cancellationToken = default);
}
