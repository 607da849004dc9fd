/*
 * Looks up call tree nodes by id, by parent or by call key, and climbs a node's ancestors to build
 * its path. The list queries materialize their rows before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;

namespace WelvoTec.Foundation.Data.Reading;

public class CallTreeNodeReader : ProfilingReader, ICallTreeNodeReader
{
    public CallTreeNodeReader(IProfilerDatabaseConnection connection)
        : base(connection)
    {
    }

    /// <summary>
    /// Returns the largest node Id, or 0 for an empty table, rather than counting rows.
    /// </summary>
    public long GetNodeCount()
        => Connection.ExecuteScalar<long>("select ifnull(max(Id), 0) from CallTreeNodes");

    /// <summary>
    /// First() throws when no node has the id.
    /// </summary>
    public CallTreeNodeRow GetNode(long callTreeNodeId)
        => Connection.ExecuteQuery<CallTreeNodeRow>("select * from CallTreeNodes where Id = @Id", new { Id = callTreeNodeId }).First();

    /// <summary>
    /// SQLite's is operator matches null to null, so passing null returns the root nodes.
    /// </summary>
    public IEnumerable<CallTreeNodeRow> GetChildren(long? callTreeNodeId)
        => Connection.ExecuteQuery<CallTreeNodeRow>("select * from CallTreeNodes where ParentId is @ParentId", new { ParentId = callTreeNodeId }).ToList();

    public IEnumerable<CallTreeNodeRow> GetNodes(CallKey callKey)
        => Connection.ExecuteQuery<CallTreeNodeRow>("select * from CallTreeNodes where CallType = @CallType and CallData = @CallData", new { callKey.CallType, callKey.CallData }).ToList();

    public long[] GetPath(long callTreeNodeId, long? startNodeId = null)
    {
        // A node's path relative to itself is empty.
        if (startNodeId == callTreeNodeId)
            return [];

        // Climbs from the node through its parents and stops before the parent that equals
        // startNodeId; with no start node it stops at the root. Ordering by descending level puts
        // the topmost ancestor first. For nodes 1 ← 2 ← 3, GetPath(3) gives [1, 2, 3] and
        // GetPath(3, 1) gives [2, 3].
        var path = Connection.ExecuteQuery<long?>(@"
                with recursive Ancestors(Id, Level) as (

                    select Id, 0
                    from CallTreeNodes
                    where Id = @CallTreeNodeId

                    union all

                    select n.ParentId, a.Level + 1
                    from CallTreeNodes n
                    inner join Ancestors a on a.Id = n.Id
                    where n.ParentId is not @StartNodeId
                )

                select Id
                from Ancestors
                order by Level desc",
           new { CallTreeNodeId = callTreeNodeId, StartNodeId = startNodeId })
            .ToList();

        // An unknown node id makes the anchor row, and so the whole result, empty.
        if (path.Count == 0)
            throw new ArgumentException("callTreeNodeId does not exist.", nameof(callTreeNodeId));

        // When startNodeId is not on the chain, the climb passes the root and adds its null parent
        // as the top row.
        if (path[0] is null)
            throw new ArgumentException("startNodeId is not an ancestor of callTreeNodeId.", nameof(startNodeId));

        return path.Select(id => id!.Value).ToArray();
    }
}
