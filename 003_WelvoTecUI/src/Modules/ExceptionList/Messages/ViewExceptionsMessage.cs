/*
 * Asks for the exceptions of a set of call tree nodes to be shown, carrying the title, database
 * and node ids. The ids are copied into an immutable array, so the sender may reuse its collection
 * after sending.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Messages
{
    internal class ViewExceptionsMessage
    {
        public ViewExceptionsMessage(string title, ISessionDatabase database, IEnumerable<long> callTreeNodeIds)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
            Database = database ?? throw new ArgumentNullException(nameof(database));
            CallTreeNodeIds = (callTreeNodeIds ?? throw new ArgumentNullException(nameof(callTreeNodeIds))).ToImmutableArray();
        }

        public string Title { get; }
        public ISessionDatabase Database { get; }
        public IList<long> CallTreeNodeIds { get; }
    }
}
