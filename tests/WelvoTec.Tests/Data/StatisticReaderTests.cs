/*
 * Writes a small recording straight into a new database with SQL in the constructor, in one write
 * transaction, and then keeps a connection to a freshly opened copy for the tests. The tests read
 * the recording through MultiStatisticReader and its sub-readers. A reader is given the name of a
 * temporary table of thread ids and the highest snapshot id. Snapshot and statistic rows hold
 * running sums per thread, so a value over a range is the difference between its two ends,
 * interpolated between snapshots. Snapshot times are on each thread's own clock and are shifted by
 * the thread's creation time. Dispose closes the connection before deleting the directory that
 * holds the file.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;

namespace WelvoTec.Tests.Data;

/// <summary>
/// A small recording: thread 1 (created at 0) and thread 2 (created at 1000) with snapshots 1000
/// ticks apart; node 1 is the root, node 2 a method below it, node 3 a method below node 2.
/// </summary>
public class StatisticReaderTests : IDisposable
{
    private readonly string directory = Directory.CreateTempSubdirectory("welvotec-data-").FullName;
    /// <summary>
    /// Opened in the constructor and shared by both tests. It must be disposed before the directory
    /// is deleted.
    /// </summary>
    private readonly IProfilerDatabaseConnection connection;

    public StatisticReaderTests()
    {
        var database = ProfilerDatabase.Create(Path.Combine(directory, "recording.wtp"));
        using (var writer = database.OpenConnection())
        {
            // Like the recording's writer, without foreign key checks: no method rows are needed.
            writer.ExecuteNonQuery("pragma foreign_keys = off;");
            // The inserts are committed together at the end of this block, before the database is
            // opened again for reading.
            using var transaction = writer.BeginTransaction(LockMode.Write);
            writer.ExecuteNonQuery("""
                insert into Processes (Id, SystemProcessId, ExecutablePath) values (1, 100, '/app/app.exe');
                insert into Threads (Id, ProcessId, SystemThreadId, CreationTime) values (1, 1, 11, 0), (2, 1, 12, 1000);
                insert into CallTreeNodes (ParentId, CallType, CallData) values (null, 0, 0), (1, 1, 1), (2, 1, 2);
                insert into ExceptionDescriptions (Id, TypeInstanceId, Message) values (1, null, 'boom');
                """);
            // Each snapshot row holds running sums: profiled and unprofiled times and throws.
            var snapshots = new[] { (1, 1000, 700, 100, 50, 0, 2, 1), (1, 2000, 1700, 200, 80, 0, 5, 1), (2, 1000, 500, 0, 10, 0, 0, 0) };
            foreach (var (thread, time, cpu, blocking, unprofiledCpu, unprofiledBlocking, throws, unprofiledThrows) in snapshots)
            {
                writer.ExecuteNonQuery("""
                    insert into Snapshots (ThreadId, Time, ProfiledCpuTime, ProfiledBlockingTime, UnprofiledCpuTime, UnprofiledBlockingTime, ProfiledExceptionThrowCount, UnprofiledExceptionThrowCount)
                    values (@thread, @time, @cpu, @blocking, @unprofiledCpu, @unprofiledBlocking, @throws, @unprofiledThrows)
                    """, new { thread, time, cpu, blocking, unprofiledCpu, unprofiledBlocking, throws, unprofiledThrows });
            }
            // Node 2 on thread 1 has an unfinished call at 1000 (enter 1, leave 0), and by 2000
            // both calls have left.
            writer.ExecuteNonQueries("""
                insert into CallTreeStatistics (CallTreeNodeId, ThreadId, SnapshotTime, EnterCount, LeaveCount, ElapsedCpuTime, ElapsedBlockingTime)
                values (@Node, @Thread, @Time, @Enter, @Leave, @Cpu, @Blocking)
                """, new[]
                {
                    new { Node = 2, Thread = 1, Time = 1000, Enter = 1, Leave = 0, Cpu = 600, Blocking = 100 },
                    new { Node = 2, Thread = 1, Time = 2000, Enter = 2, Leave = 2, Cpu = 1600, Blocking = 200 },
                    new { Node = 3, Thread = 1, Time = 2000, Enter = 1, Leave = 1, Cpu = 400, Blocking = 0 },
                    new { Node = 2, Thread = 2, Time = 1000, Enter = 1, Leave = 1, Cpu = 500, Blocking = 0 },
                });
            writer.ExecuteNonQueries("""
                insert into CallTreeExceptionStatistics (CallTreeNodeId, ExceptionDescriptionId, ThreadId, SnapshotTime, ThrowCount)
                values (@Node, 1, 1, @Time, @Count)
                """, new[] { new { Node = 3, Time = 1000, Count = 2 }, new { Node = 3, Time = 2000, Count = 5 } });
            // MethodId 1 has offset 0 at both snapshots but offset 6 only at 2000. The test reads
            // offset 6's missing start value as zero.
            writer.ExecuteNonQueries("""
                insert into ILStatistics (MethodId, Offset, PreviousOffset, ThreadId, SnapshotTime, EnterCount, ElapsedCpuTime, ElapsedBlockingTime)
                values (1, @Offset, @Previous, 1, @Time, @Enter, @Cpu, 0)
                """, new[]
                {
                    new { Offset = 0, Previous = -1, Time = 1000, Enter = 1, Cpu = 300 },
                    new { Offset = 0, Previous = -1, Time = 2000, Enter = 3, Cpu = 700 },
                    new { Offset = 6, Previous = 0, Time = 2000, Enter = 2, Cpu = 100 },
                });
            transaction.Commit();
        }

        // Opened only after the writer's connection and transaction are disposed.
        connection = ProfilerDatabase.Open(database.FileName).OpenConnection();
    }

    public void Dispose()
    {
        connection.Dispose();
        Directory.Delete(directory, recursive: true);
    }

    /// <summary>
    /// Builds a time range from raw tick values.
    /// </summary>
    private static Range<PreciseTimeSpan> Ticks(long begin, long end) => new(new PreciseTimeSpan(begin), new PreciseTimeSpan(end));

    [Fact]
    public void CallTreeStatistics_AreInterpolatedOverTheRangeAndFilteredByThread()
    {
        var maxSnapshotId = new SnapshotReader(connection).GetMaxSnapshotId();
        // Three rows were inserted into Snapshots, so the highest snapshot id is 3.
        Assert.Equal(3, maxSnapshotId);

        // Each table is dropped when its using scope ends. The readers refer to it only by name,
        // so they must be used inside that scope.
        using var allThreads = connection.CreateTemporaryIdTable("AllThreads", [1, 2]);
        using var firstThread = connection.CreateTemporaryIdTable("FirstThread", [1]);
        var all = new MultiStatisticReader(connection, "AllThreads", maxSnapshotId);
        var first = new MultiStatisticReader(connection, "FirstThread", maxSnapshotId);

        // Thread 2 was created at 1000, so its snapshot at 1000 lies at 2000 on the session clock.
        Assert.Equal(new CallTreeStatisticSpan(new ProfilerTimeSpan(2100, 200), 3), all.CallTreeStatistics.GetNodeStatistic(2, Ticks(0, 2000)));
        Assert.Equal(new CallTreeStatisticSpan(new ProfilerTimeSpan(1600, 200), 2), first.CallTreeStatistics.GetNodeStatistic(2, Ticks(0, 2000)));
        // Halfway between the snapshots at 1000 and 2000: 600 + (1600 - 600) / 2.
        Assert.Equal(new ProfilerTimeSpan(1100, 150), first.CallTreeStatistics.GetNodeStatistic(2, Ticks(0, 1500)).ElapsedTime);
        // Node 2's only child is node 3, recorded on thread 1 alone with 400 CPU and 0 blocking by
        // 2000.
        Assert.Equal(new ProfilerTimeSpan(400, 0), all.CallTreeStatistics.GetElapsedChildTime(2, Ticks(0, 2000)));

        // Node paths and children, as the call tree reads them.
        var nodes = new CallTreeNodeReader(connection);
        // A path runs from the root down to the node, both included.
        Assert.Equal([1L, 2, 3], nodes.GetPath(3));
        // With a start node, the path begins below that node and leaves it out.
        Assert.Equal([3L], nodes.GetPath(3, startNodeId: 2));
        Assert.Equal(CallType.Method, nodes.GetChildren(1).Single().CallType);
        // Nodes are found by call type and call data. Node 2 is the only method node whose
        // CallData is 1.
        Assert.Equal([2L], nodes.GetNodes(new CallKey(CallType.Method, 1)).Select(n => n.Id));
        // Node 99 is not an ancestor of node 3, so the path cannot start there.
        Assert.Throws<ArgumentException>(() => nodes.GetPath(3, startNodeId: 99));
    }

    [Fact]
    public void ExceptionIlAndSnapshotStatistics_AreTheDifferencesOverTheRange()
    {
        var maxSnapshotId = new SnapshotReader(connection).GetMaxSnapshotId();
        using var allThreads = connection.CreateTemporaryIdTable("AllThreads", [1, 2]);
        var reader = new MultiStatisticReader(connection, "AllThreads", maxSnapshotId);

        // Node 3's running throw count goes from 2 at 1000 to 5 at 2000: 5 - 2 = 3.
        Assert.Equal(3, reader.CallTreeExceptionStatistics.GetNodeThrowCount(3, Ticks(1000, 2000)));

        Assert.True(reader.ILStatistics.HasMethodILStatistics(1));
        Assert.False(reader.ILStatistics.HasMethodILStatistics(2));
        var lines = reader.ILStatistics.GetMethodILStatistics(1, Ticks(1000, 2000)).OrderBy(s => s.Offset).ToList();
        // Offset 0: CPU 700 - 300 = 400, enter counts 1 then 3. Offset 6 has no row at 1000, so it
        // starts from 0: CPU 100, enter counts 0 then 2.
        Assert.Equal([(0, -1, 400L, 1.0, 3.0), (6, 0, 100L, 0.0, 2.0)],
            lines.Select(s => (s.Offset, s.PreviousOffset, s.ElapsedTime.CpuTime.Ticks, s.BeginEnterCount, s.EndEnterCount)));

        var snapshot = reader.SnapshotStatistics.GetStatistic(Ticks(0, 2000));
        // Profiled time at session time 2000: thread 1 has 1700 CPU and 200 blocking, thread 2
        // (snapshot at 1000, shifted to 2000) has 500 and 0, for 2200 and 200.
        Assert.Equal(new ProfilerTimeSpan(2200, 200), snapshot.ProfiledTime);
        // Unprofiled CPU is 80 + 10 = 90. Throws are 5 + 0 profiled and 1 + 0 unprofiled.
        Assert.Equal(new ProfilerTimeSpan(90, 0), snapshot.UnprofiledTime);
        Assert.Equal((5.0, 1.0), (snapshot.ProfiledExceptionThrowCount, snapshot.UnprofiledExceptionThrowCount));
    }
}
