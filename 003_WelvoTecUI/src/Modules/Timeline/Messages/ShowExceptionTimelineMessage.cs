/*
 * Immutable message that carries a session database, call tree node ids and exception description
 * ids. A null argument throws ArgumentNullException. Each id sequence is enumerated once into an
 * immutable array, so the message keeps its own copy, and empty sequences are allowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using WelvoTec.UI.Modules.Session.Interfaces;
using JetBrains.Annotations;

namespace WelvoTec.UI.Modules.Timeline.Messages
{
    class ShowExceptionTimelineMessage
    {
        public ShowExceptionTimelineMessage(
            [NotNull] ISessionDatabase database,
            [NotNull] IEnumerable<long> callTreeNodeIds,
            [NotNull] IEnumerable<long> exceptionDescriptionIds)
        {
            Database = database ?? throw new ArgumentNullException(nameof(database));
            CallTreeNodeIds = (callTreeNodeIds ?? throw new ArgumentNullException(nameof(callTreeNodeIds))).ToImmutableArray();
            ExceptionDescriptionIds = (exceptionDescriptionIds ?? throw new ArgumentNullException(nameof(exceptionDescriptionIds))).ToImmutableArray();
        }

        [NotNull] public ISessionDatabase Database { get; }
        [NotNull] public IImmutableList<long> CallTreeNodeIds { get; }
        [NotNull] public IImmutableList<long> ExceptionDescriptionIds { get; }
    }
}
