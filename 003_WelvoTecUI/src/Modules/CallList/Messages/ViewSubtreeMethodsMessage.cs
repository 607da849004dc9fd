/*
 * Immutable message pairing a required session database with a root call tree node id; the id is
 * stored as given, without checks.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Messages;

internal class ViewSubtreeMethodsMessage
{
    public ViewSubtreeMethodsMessage(ISessionDatabase database, long rootCallTreeNodeId)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        RootCallTreeNodeId = rootCallTreeNodeId;
    }


    public ISessionDatabase Database { get; }

    public long RootCallTreeNodeId { get; }
}
