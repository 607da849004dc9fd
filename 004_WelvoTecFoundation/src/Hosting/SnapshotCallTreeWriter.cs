/*
 * Stores one snapshot's call tree, which arrives as a flat list whose first entry is the root and
 * whose ChildIndexes point to other positions in that list. Each node is matched in CallTreeNodes
 * by parent, call type and call data, reusing the existing row or inserting one, so repeated call
 * paths share node rows across snapshots. For each node it then writes exception and timing
 * statistics for the snapshot's thread and tallies exception throws into two counters for the
 * caller to read after Write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Hosting;

internal class SnapshotCallTreeWriter
{
    public SnapshotCallTreeWriter(IProfilerDatabaseConnection connection, SnapshotMessage snapshot)
    {
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        Snapshot = snapshot ?? throw new ArgumentNullException(nameof(snapshot));
    }

    public IProfilerDatabaseConnection Connection { get; }
    public SnapshotMessage Snapshot { get; }

    public long ProfiledExceptionThrowCount { get; private set; }
    public long UnprofiledExceptionThrowCount { get; private set; }

    public void Write()
    {
        // An empty list writes nothing and leaves both counters at 0; only nodes reachable from
        // entry 0 through ChildIndexes are written.
        if (Snapshot.CallTreeStatistics.Count > 0)
        {
            // WriteNode yields a RecursiveCall per child instead of calling itself directly;
            // Recursion.Execute runs the yielded calls.
            Recursion.Execute(() => WriteNode(null, Snapshot.CallTreeStatistics.First()));
        }
    }

    private IEnumerable<RecursiveCall> WriteNode(
        long? parentNodeId,
        CallTreeStatisticMessage node)
    {
        // The lookup compares ParentId with `is`, which matches when both sides are null; with `=`
        // a root's null parent would never match and a new root row would be inserted each time.
        long nodeId;

        // Insert call tree node.

        var data = new { ParentId = parentNodeId, node.CallType, node.CallData };

        // Query for an existing node.

        var found = Connection.TryExecuteScalar<long>(@"
                select Id
                from CallTreeNodes
                where
                    ParentId is @ParentId and
                    CallType = @CallType and
                    CallData = @CallData", data, out nodeId);

        if (!found)
        {
            // If it doesn't exist yet, insert a new node.

            Connection.ExecuteNonQuery(@"
                    insert into CallTreeNodes
                    (ParentId, CallType, CallData)
                    values (@ParentId, @CallType, @CallData)", data);

            // Read right after the insert and before the statistics inserts, which would change
            // the last inserted row id.
            nodeId = Connection.LastInsertRowId;
        }

        // A freshly inserted node cannot have statistics rows yet, so it takes the plain insert;
        // an existing node takes the accumulating path.
        InsertExceptionStatistics(nodeId, node, !found);

        // For example, throws of 2 and 3 on an unprofiled node add 5 to
        // UnprofiledExceptionThrowCount. The root node holds the time and throws outside any
        // profiled call (SnapshotWriter counts its own time as unprofiled), so it is the
        // unprofiled node.
        var exceptionThrowCount = node.ExceptionStatistics.Sum(s => s.ThrowCount);
        if (node.CallType == CallType.Root)
        {
            UnprofiledExceptionThrowCount += exceptionThrowCount;
        }
        else
        {
            ProfiledExceptionThrowCount += exceptionThrowCount;
        }

        InsertNodeStatistic(nodeId, node, !found);

        // Recursively insert child nodes.

        foreach (var childIndex in node.ChildIndexes)
        {
            // Each child index refers into the same flat list, and nodeId is captured so the child
            // is stored under this row.
            var childNode = Snapshot.CallTreeStatistics[childIndex];
            yield return new RecursiveCall(() => WriteNode(nodeId, childNode));
        }
    }

    private void InsertExceptionStatistics(long nodeId, CallTreeStatisticMessage node, bool isFirst)
    {
        var records = node.ExceptionStatistics.Select(s => new
        {
            CallTreeNodeId = nodeId,
            s.ExceptionDescriptionId,
            ThreadId = Snapshot.ThreadId,
            SnapshotTime = Snapshot.Time,
            s.ThrowCount
        });

        if (isFirst)
        {
            Connection.ExecuteNonQueries(@"
                    insert into CallTreeExceptionStatistics
                    (CallTreeNodeId, ExceptionDescriptionId, ThreadId, SnapshotTime, ThrowCount)
                    values (@CallTreeNodeId, @ExceptionDescriptionId, @ThreadId, @SnapshotTime, @ThrowCount)", records);
        }
        else
        {
            // Appends a new row holding stored total plus this snapshot's count, e.g. stored 3
            // plus 2 gives 5. Because the select uses max(), it returns one row even when nothing
            // matches, such as a new exception or thread on this node; ThrowCount is then null and
            // ifnull makes it 0 + 2. A null snapshot time falls back to the latest stored time.
            Connection.ExecuteNonQueries(@"
                    insert into CallTreeExceptionStatistics
                    (CallTreeNodeId, ExceptionDescriptionId, ThreadId, SnapshotTime, ThrowCount)
                    select
                        @CallTreeNodeId,
                        @ExceptionDescriptionId,
                        @ThreadId,
                        coalesce(@SnapshotTime, max(SnapshotTime)),
                        ifnull(ThrowCount, 0) + @ThrowCount
                    from CallTreeExceptionStatistics
                    where
                        CallTreeNodeId = @CallTreeNodeId and
                        ExceptionDescriptionId = @ExceptionDescriptionId and
                        ThreadId = @ThreadId", records);
        }
    }

    private void InsertNodeStatistic(
        long nodeId,
        CallTreeStatisticMessage node,
        bool isFirst)
    {
        var data = new
        {
            CallTreeNodeId = nodeId, ThreadId = Snapshot.ThreadId, SnapshotTime = Snapshot.Time,
            node.EnterCount, node.LeaveCount, node.ElapsedCpuTime, node.ElapsedBlockingTime
        };

        if (isFirst)
        {
            Connection.ExecuteNonQuery(@"
                    insert into CallTreeStatistics
                    (CallTreeNodeId, ThreadId, SnapshotTime, EnterCount, LeaveCount, ElapsedCpuTime, ElapsedBlockingTime)
                    values (@CallTreeNodeId, @ThreadId, @SnapshotTime, @EnterCount, @LeaveCount, @ElapsedCpuTime, @ElapsedBlockingTime)", data);
        }
        else
        {
            // Same accumulating scheme for all four counters, keyed by node and thread: stored
            // EnterCount 10 plus 4 writes a new row with 14.
            Connection.ExecuteNonQuery(@"
                    insert into CallTreeStatistics
                    (CallTreeNodeId, ThreadId, SnapshotTime, EnterCount, LeaveCount, ElapsedCpuTime, ElapsedBlockingTime)
                    select
                        @CallTreeNodeId,
                        @ThreadId,
                        coalesce(@SnapshotTime, max(SnapshotTime)),
                        ifnull(EnterCount, 0) + @EnterCount,
                        ifnull(LeaveCount, 0) + @LeaveCount,
                        ifnull(ElapsedCpuTime, 0) + @ElapsedCpuTime,
                        ifnull(ElapsedBlockingTime, 0) + @ElapsedBlockingTime
                    from CallTreeStatistics
                    where
                        CallTreeNodeId = @CallTreeNodeId and
                        ThreadId = @ThreadId", data);
        }
    }
}
