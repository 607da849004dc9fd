/*
 * Holds the session database and the call tree node ids that narrow an exception tree source to
 * one context. The ids are copied at construction, so later changes to the caller's sequence do
 * not reach these options.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using WelvoTec.UI.Modules.ExceptionList.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionList.Implementations
{
    internal class ExceptionListOptions : IExceptionListOptions
    {
        public ExceptionListOptions(ISessionDatabase database, IEnumerable<long> callTreeNodeIds)
        {
            Database = database ?? throw new ArgumentNullException(nameof(database));
            // Exposed as IList, but the backing ImmutableArray throws NotSupportedException on Add
            // or Remove.
            CallTreeNodeIds = (callTreeNodeIds ?? throw new ArgumentNullException(nameof(callTreeNodeIds))).ToImmutableArray();
        }

        public ISessionDatabase Database { get; }
        public IList<long> CallTreeNodeIds { get; }
    }
}
