// Part of the stand-in for the native profiler core: the enter/leave hooks and the snapshots it sends.
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// Counts and times the calls of one thread as the core's enter and leave hooks do, in a call tree
/// under a ROOT node. A snapshot hands on what each node gathered since the previous snapshot (wall
/// time counts as CPU time) and starts the next interval.
/// </summary>
internal sealed class CallRecorder
{
    private readonly object thisLock = new();
    private readonly Node root = new(CallType.Root, 0);
    private readonly Stack<Node> activeNodes = new();
    private long lastSnapshotTime;

    public CallRecorder()
    {
        CreationTime = lastSnapshotTime = Now;
    }

    /// <summary>
    /// Gets the thread's creation time in PreciseTimeSpan ticks of the high-resolution clock, the
    /// clock of the session's start and stop times.
    /// </summary>
    public long CreationTime { get; }

    /// <summary>
    /// Gets the profiled methods' ids by method name.
    /// </summary>
    public Dictionary<string, long> MethodIds { get; } = [];

    private static long Now => HighResolutionClock.CounterAsPreciseTimeSpan.Ticks;

    public IDisposable Enter(string methodName)
    {
        lock (thisLock)
        {
            var parent = activeNodes.Count > 0 ? activeNodes.Peek() : root;
            long methodId = MethodIds[methodName];
            if (!parent.Children.TryGetValue(methodId, out var node))
            {
                node = new Node(CallType.Method, methodId);
                parent.Children.Add(methodId, node);
            }

            node.EnterCount++;
            node.ActiveSince = Now;
            activeNodes.Push(node);
            return new Call(this);
        }
    }

    private void Leave()
    {
        lock (thisLock)
        {
            var node = activeNodes.Pop();
            node.Elapsed += Now - node.ActiveSince;
            node.LeaveCount++;
        }
    }

    public SnapshotMessage TakeSnapshot(long threadId)
    {
        lock (thisLock)
        {
            long now = Now;
            // Calls still running count up to now; the rest of them falls into the next interval.
            foreach (var node in activeNodes)
            {
                node.Elapsed += now - node.ActiveSince;
                node.ActiveSince = now;
            }

            root.Elapsed = now - lastSnapshotTime;
            lastSnapshotTime = now;

            var snapshot = new SnapshotMessage { ThreadId = threadId, Time = now - CreationTime };
            Add(root, snapshot);
            return snapshot;
        }
    }

    /// <summary>
    /// Adds the node and, after it, its subtree; returns the node's index in the snapshot.
    /// </summary>
    private static int Add(Node node, SnapshotMessage snapshot)
    {
        var message = new CallTreeStatisticMessage
        {
            CallType = node.CallType,
            CallData = node.CallData,
            EnterCount = node.EnterCount,
            LeaveCount = node.LeaveCount,
            ElapsedCpuTime = node.Elapsed,
        };
        int index = snapshot.CallTreeStatistics.Count;
        snapshot.CallTreeStatistics.Add(message);
        node.EnterCount = node.LeaveCount = node.Elapsed = 0;
        foreach (var child in node.Children.Values)
        {
            message.ChildIndexes.Add(Add(child, snapshot));
        }

        return index;
    }

    private sealed class Node(CallType callType, long callData)
    {
        public CallType CallType { get; } = callType;
        public long CallData { get; } = callData;
        public Dictionary<long, Node> Children { get; } = [];
        public long EnterCount { get; set; }
        public long LeaveCount { get; set; }
        public long Elapsed { get; set; }
        public long ActiveSince { get; set; }
    }

    private sealed class Call(CallRecorder recorder) : IDisposable
    {
        public void Dispose() => recorder.Leave();
    }
}
