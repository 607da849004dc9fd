/*
 * Stores one profiler snapshot for a thread. SnapshotCallTreeWriter writes the call tree first,
 * then one Snapshots row records the thread's CPU and blocking time, split into profiled and
 * unprofiled parts, along with exception counts. Last, one ILStatistics row goes in per IL
 * statistic of each method. Both inserts select from their own table, so each new row adds its
 * figures to what is already stored under the same key.
 */
using System;
using System.Linq;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Foundation.Hosting;

internal class SnapshotWriter
{
    private readonly IProfilerDatabaseConnection connection;

    public SnapshotWriter(IProfilerDatabaseConnection connection)
    {
        this.connection = connection ?? throw new ArgumentNullException(nameof(connection));
    }

    public void WriteSnapshot(SnapshotMessage snapshot)
    {
        ArgumentNullException.ThrowIfNull(snapshot);

        InsertSnapshotAndCallTreeStatistics(snapshot);
        InsertMethodStatistics(snapshot);
    }

    private void InsertSnapshotAndCallTreeStatistics(SnapshotMessage snapshot)
    {
        var profiledTime = WelvoTec.Foundation.Common.ProfilerTimeSpan.Zero;
        var unprofiledTime = WelvoTec.Foundation.Common.ProfilerTimeSpan.Zero;
        var profiledExceptionThrowCount = 0L;
        var unprofiledExceptionThrowCount = 0L;

        // First() in the time helpers throws on an empty list. With no call tree, the times and
        // exception counts stay zero and only the Snapshots row is written.
        if (snapshot.CallTreeStatistics.Count > 0)
        {
            var callTreeWriter = new SnapshotCallTreeWriter(connection, snapshot);
            // The exception counts below are read from this writer only after Write has run.
            callTreeWriter.Write();
            profiledTime = GetProfiledTime(snapshot);
            // Unprofiled time is what the root spent outside its direct children. For example, a
            // root of 100 CPU ticks with children of 30 and 50 gives 80 profiled and 20
            // unprofiled.
            unprofiledTime = GetRootNodeTime(snapshot) - profiledTime;
            profiledExceptionThrowCount = callTreeWriter.ProfiledExceptionThrowCount;
            unprofiledExceptionThrowCount = callTreeWriter.UnprofiledExceptionThrowCount;
        }

        // The aggregate max(Time) makes the select return exactly one row even when the thread has
        // no stored snapshot. In that case the stored columns read as null, ifnull turns them into
        // 0, and the new row holds only this snapshot's figures. A null snapshot Time falls back
        // to the latest stored Time for the thread.
        connection.ExecuteNonQuery(
            """
            insert into Snapshots
            (ThreadId, Time, ProfiledCpuTime, ProfiledBlockingTime, UnprofiledCpuTime, UnprofiledBlockingTime, ProfiledExceptionThrowCount, UnprofiledExceptionThrowCount)
            select
                @ThreadId,
                coalesce(@Time, max(Time)),
                ifnull(ProfiledCpuTime, 0) + @ProfiledCpuTime,
                ifnull(ProfiledBlockingTime, 0) + @ProfiledBlockingTime,
                ifnull(UnprofiledCpuTime, 0) + @UnprofiledCpuTime,
                ifnull(UnprofiledBlockingTime, 0) + @UnprofiledBlockingTime,
                ifnull(ProfiledExceptionThrowCount, 0) + @ProfiledExceptionThrowCount,
                ifnull(UnprofiledExceptionThrowCount, 0) + @UnprofiledExceptionThrowCount
            from Snapshots
            where
                ThreadId = @ThreadId
            """
            , new
            {
                snapshot.ThreadId,
                snapshot.Time,
                ProfiledCpuTime = profiledTime.CpuTime.Ticks,
                ProfiledBlockingTime = profiledTime.BlockingTime.Ticks,
                UnprofiledCpuTime = unprofiledTime.CpuTime.Ticks,
                UnprofiledBlockingTime = unprofiledTime.BlockingTime.Ticks,
                ProfiledExceptionThrowCount = profiledExceptionThrowCount,
                UnprofiledExceptionThrowCount = unprofiledExceptionThrowCount,
            });
    }

    private WelvoTec.Foundation.Common.ProfilerTimeSpan GetRootNodeTime(SnapshotMessage snapshot)
    {
        // The first call tree entry is taken as the root node.
        var rootNode = snapshot.CallTreeStatistics.First();
        return new WelvoTec.Foundation.Common.ProfilerTimeSpan(rootNode.ElapsedCpuTime, rootNode.ElapsedBlockingTime);
    }

    private WelvoTec.Foundation.Common.ProfilerTimeSpan GetProfiledTime(SnapshotMessage snapshot)
    {
        var rootNode = snapshot.CallTreeStatistics.First();
        var profiledTime = WelvoTec.Foundation.Common.ProfilerTimeSpan.Zero;

        // Only the root's direct children are summed, each looked up by its index into the same
        // list.
        foreach (var callTreeIndex in rootNode.ChildIndexes)
        {
            var callTreeStatistics = snapshot.CallTreeStatistics[callTreeIndex];
            profiledTime += new WelvoTec.Foundation.Common.ProfilerTimeSpan(callTreeStatistics.ElapsedCpuTime, callTreeStatistics.ElapsedBlockingTime);
        }

        return profiledTime;
    }

    private void InsertMethodStatistics(SnapshotMessage snapshot)
    {
        // Flattens the methods into one parameter set per IL statistic, each stamped with the
        // snapshot's thread and time. A method with no IL statistics contributes nothing.
        var values = snapshot.MethodStatistics.SelectMany(
            m => m.IlStatistics,
            (method, il) => new
            {
                MethodId = method.MethodId,
                Offset = il.Offset,
                PreviousOffset = il.PreviousOffset,
                ThreadId = snapshot.ThreadId,
                SnapshotTime = snapshot.Time,
                EnterCount = il.EnterCount,
                ElapsedCpuTime = il.ElapsedCpuTime,
                ElapsedBlockingTime = il.ElapsedBlockingTime,
            });

        // Runs the insert for each parameter set, keyed by method, offset, previous offset and
        // thread. As with Snapshots, the aggregate max yields one row, so a first sample starts
        // its sums from 0.
        connection.ExecuteNonQueries(
            """
            insert into ILStatistics
            (MethodId, Offset, PreviousOffset, ThreadId, SnapshotTime, EnterCount, ElapsedCpuTime, ElapsedBlockingTime)
            select
                @MethodId,
                @Offset,
                @PreviousOffset,
                @ThreadId,
                coalesce(@SnapshotTime, max(SnapshotTime)),
                ifnull(EnterCount, 0) + @EnterCount,
                ifnull(ElapsedCpuTime, 0) + @ElapsedCpuTime,
                ifnull(ElapsedBlockingTime, 0) + @ElapsedBlockingTime
            from ILStatistics
            where
                MethodId = @MethodId and
                Offset = @Offset and
                PreviousOffset = @PreviousOffset and
                ThreadId = @ThreadId
            """, values);
    }
}
