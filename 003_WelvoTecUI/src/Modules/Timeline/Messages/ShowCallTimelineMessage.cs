/*
 * Immutable message that carries a session database and call tree node ids, split into
 * non-recursive and recursive ones. The constructor throws ArgumentNullException for any null
 * argument. It copies each id sequence once into an immutable array, so later changes to the
 * caller's collections do not reach the message. Empty sequences are accepted.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using WelvoTec.UI.Modules.Session.Interfaces;
using JetBrains.Annotations;

namespace WelvoTec.UI.Modules.Timeline.Messages
{
    class ShowCallTimelineMessage
    {
        public ShowCallTimelineMessage(
            [NotNull] ISessionDatabase database,
            [NotNull] IEnumerable<long> nonRecursiveCallTreeNodeIds,
            [NotNull] IEnumerable<long> recursiveCallTreeNodeIds)
        {
            Database = database ?? throw new ArgumentNullException(nameof(database));
            NonRecursiveCallTreeNodeIds = (nonRecursiveCallTreeNodeIds ?? throw new ArgumentNullException(nameof(nonRecursiveCallTreeNodeIds))).ToImmutableArray();
            RecursiveCallTreeNodeIds = (recursiveCallTreeNodeIds ?? throw new ArgumentNullException(nameof(recursiveCallTreeNodeIds))).ToImmutableArray();
        }

        [NotNull] public ISessionDatabase Database { get; }
        [NotNull] public IImmutableList<long> NonRecursiveCallTreeNodeIds { get; }
        [NotNull] public IImmutableList<long> RecursiveCallTreeNodeIds { get; }
    }
}
