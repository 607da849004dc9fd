/*
 * Immutable message that carries a session database and the id of a call tree node in it, and
 * rejects a null database.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Messages;

internal class ShowCallTreeNodeMessage
{
	public ShowCallTreeNodeMessage(ISessionDatabase database, long callTreeNodeId)
	{
		Database = database ?? throw new ArgumentNullException(nameof(database));
		CallTreeNodeId = callTreeNodeId;
	}

	public ISessionDatabase Database { get; }

	public long CallTreeNodeId { get; }
}
