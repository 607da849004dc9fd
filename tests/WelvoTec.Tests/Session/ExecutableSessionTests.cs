using Microsoft.Extensions.Logging.Abstractions;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Data.StringGeneration;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Session.Implementations;
using WelvoTec.UI.Modules.Session.Implementations.Internal;

namespace WelvoTec.Tests.Session;

/// <summary>
/// Executable sessions on the stand-in of the native profiler core (stubs/ProfilerCore), whose
/// program the test project's reference puts next to the test output.
/// </summary>
public sealed class ExecutableSessionTests : IDisposable
{
    private readonly string directory = Directory.CreateTempSubdirectory("welvotec-session-").FullName;
    /// <summary>
    /// Filled by the handler added in CreateSession. The test expects it to stay empty.
    /// </summary>
    private readonly List<NotificationEventArgs> notifications = [];

    public void Dispose() => Directory.Delete(directory, recursive: true);

    private ProfilerSession CreateSession(string arguments)
    {
        // The database file name here must match the one ReadCallTreeAsync opens.
        var options = new ExecutableSessionOptions
        {
            ExecutablePath = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "WelvoTec.ProfilerCore.exe" : "WelvoTec.ProfilerCore"),
            Arguments = arguments,
            SnapshotInterval = PreciseTimeSpan.FromMilliseconds(100),
            DetachTimeout = TimeSpan.FromSeconds(20),
            Database = ProfilerDatabase.Create(Path.Combine(directory, "session.welvotec")),
            TriggerManager = new TriggerManager(NullLoggerFactory.Instance, () => false),
            LoggerFactory = NullLoggerFactory.Instance,
        };
        var session = options.CreateSession();
        // Subscribed before the session starts, so no early notification is missed.
        session.Notification += (_, e) => notifications.Add(e);
        return session;
    }

    /// <summary>
    /// Reads the saved file's call tree below the thread's ROOT node as "method name: hits" per node,
    /// over the whole session as the UI selects it: from zero to the session's duration.
    /// </summary>
    private async Task<Dictionary<string, double>> ReadCallTreeAsync()
    {
        var database = ProfilerDatabase.Open(Path.Combine(directory, "session.welvotec"));
        PreciseTimeSpan duration;
        // The source is disposed before this method opens its own connection to the file.
        await using (var source = new SessionDatabaseSource(database))
        {
            duration = await new SessionDurationService().GetDurationAsync(source.SessionDatabase);
        }

        using var connection = database.OpenConnection();
        var range = new Range<PreciseTimeSpan>(PreciseTimeSpan.Zero, duration);
        // Only thread row 1 is read.
        using var threads = connection.CreateTemporaryIdTable("SessionThreads", [1]);
        var nodes = new CallTreeNodeReader(connection);
        var statistics = new CallTreeStatisticReader(connection, "SessionThreads", new SnapshotReader(connection).GetMaxSnapshotId());
        var names = new CSharpStringGenerator();
        var tree = new Dictionary<string, double>();
        // Keys are the parent path plus "/" and the method name without its type, for example
        // "/Run(int rounds, CancellationToken stop)/Pause()". Two sibling nodes that format to the
        // same name share one key, and the later one overwrites the earlier.
        void Read(long parentId, string path)
        {
            foreach (var node in nodes.GetChildren(parentId))
            {
                // Every node below the root must be a method call, since names are looked up in
                // the Methods table by CallData.
                Assert.Equal(CallType.Method, node.CallType);
                string name = path + "/" + names.FormatMethodDefinition(database.Objects.Methods[node.CallData].MethodDefinition, writeDeclaringType: false);
                tree[name] = statistics.GetNodeStatistic(node.Id, range).HitCount;
                Read(node.Id, name);
            }
        }

        // Nodes with a null parent are top-level. Exactly one is expected, and it must be the
        // root.
        var root = Assert.Single(nodes.GetChildren(null));
        Assert.Equal(CallType.Root, root.CallType);
        Read(root.Id, "");
        return tree;
    }

    [Fact]
    public async Task SessionOnTheCoreStandIn_RecordsItsCallTree_AndCompletesWhenTheProgramEnds()
    {
        var session = CreateSession("3");
        var completed = new TaskCompletionSource();
        // Subscribed before StartAsync, so a program that ends quickly still completes the task.
        // TrySetResult does not throw if Completed is reported more than once.
        session.StatusChanged += (_, _) =>
        {
            if (session.Status == ProfilerSessionStatus.Completed)
            {
                completed.TrySetResult();
            }
        };

        await session.StartAsync();
        // Throws a TimeoutException if the session has not completed within 30 seconds.
        await completed.Task.WaitAsync(TimeSpan.FromSeconds(30));

        var tree = await ReadCallTreeAsync();
        Assert.Equal(1, tree["/Run(int rounds, CancellationToken stop)"]);
        // Pause and the top-level Fibonacci call run once per round, three rounds.
        Assert.Equal(3, tree["/Run(int rounds, CancellationToken stop)/Pause()"]);
        Assert.Equal(3, tree["/Run(int rounds, CancellationToken stop)/Fibonacci(int n)"]);
        // Fibonacci(10) calls itself 176 times a round.
        Assert.Equal(3 * 177, tree.Where(node => node.Key.Contains("/Fibonacci")).Sum(node => node.Value));
        Assert.Empty(notifications);
    }
}
