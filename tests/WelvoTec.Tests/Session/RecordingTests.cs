/*
 * Tests that drive a profiling session from outside, acting as the profiler core over gRPC. One
 * test starts a session on a database whose header already holds session options and expects the
 * start to fail without stamping a stop time. Another runs a shell profilee that hands its process
 * id, target and token to a file. The test then registers a process, thread, module, type and
 * method, sends one snapshot, stops the session through the detach handshake, and reads the
 * results back from the reopened database. A third checks that the session clock converts the raw
 * counter without losing precision.
 */
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using Google.Protobuf;
using Microsoft.Extensions.Logging.Abstractions;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Shared;
using Rpc = WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Tests.Session;

public class RecordingTests
{
    /// <summary>
    /// Plays the profiler core: connects with the token the session hands to the profilee.
    /// </summary>
    private sealed class CoreClient : GrpcClient
    {
        public CoreClient(int port, string authorizationToken) : base(port, authorizationToken)
        {
            // The generated client is built on the base class's CallInvoker, so each of its calls
            // goes through the connection opened with the port and token.
            Service = new Rpc.ProfilerService.ProfilerServiceClient(CallInvoker);
        }

        public Rpc.ProfilerService.ProfilerServiceClient Service { get; }
    }

    /// <summary>
    /// The raw name "Demo.Worker" comes back split into namespace "Demo" and name "Worker", as the
    /// read-back assertion checks.
    /// </summary>
    private static MetadataMessage TypeDef(uint token, string rawName) =>
        new() { Token = token, TypeDefinition = new TypeDefinitionMessage { RawName = rawName } };

    [Fact]
    public async Task StartOnTheDatabaseOfAnotherSession_FailsAndLeavesThatDatabaseAlone()
    {
        // A fresh GUID in the name keeps each run on its own database file.
        string path = Path.Combine(Path.GetTempPath(), $"welvotec-{Guid.NewGuid():N}.wtp");
        try
        {
            var database = ProfilerDatabase.Create(path);
            using (var connection = database.OpenConnection())
            using (var transaction = connection.BeginTransaction(LockMode.Write))
            {
                // Committing session options into the header marks this file as holding another
                // session before the new session is started on it.
                connection.Headers.SessionOptions = new ExecutableSessionOptions { ExecutablePath = "/bin/true" };
                transaction.Commit();
            }

            var options = new ExecutableSessionOptions
            {
                ExecutablePath = "/bin/sh",
                Database = database,
                TriggerManager = new TriggerManager(NullLoggerFactory.Instance, () => false),
                LoggerFactory = NullLoggerFactory.Instance,
            };
            await using var session = options.CreateSession();
            await Assert.ThrowsAsync<InvalidOperationException>(() => session.StartAsync());

            using var reread = database.OpenConnection();
            // The failed start must not have written a stop time into the other session's
            // database.
            Assert.Null(reread.Headers.PreciseSessionStopTime);
        }
        finally
        {
            // Runs even when an assertion fails, so no database file is left behind.
            ProfilerDatabase.Delete(path);
        }
    }

    [Fact]
    public async Task ExecutableSession_RecordsTheCoreCallsSoThatTheReadersReturnThem()
    {
        string path = Path.Combine(Path.GetTempPath(), $"welvotec-{Guid.NewGuid():N}.wtp");
        // The profilee writes to a temporary file and then renames it to this path, so the polling
        // loop below never reads a half-written file.
        string handoff = path + ".env";
        var options = new ExecutableSessionOptions
        {
            // The profilee hands on what a core reads from its environment, then waits to be killed.
            ExecutablePath = "/bin/sh",
            Arguments = $"-c \"echo $$ $WELVOTEC_TARGET $WELVOTEC_AUTHORIZATION_TOKEN > {handoff}.tmp; mv {handoff}.tmp {handoff}; sleep 60\"",
            Database = ProfilerDatabase.Create(path),
            TriggerManager = new TriggerManager(NullLoggerFactory.Instance, () => false),
            LoggerFactory = NullLoggerFactory.Instance,
        };
        var session = options.CreateSession();
        try
        {
            await session.StartAsync();
            while (!File.Exists(handoff))
            {
                await Task.Delay(20);
            }

            // The file holds the process id, the target and the token separated by spaces; for a
            // target ending in ":5000", the port parsed below is 5000.
            var env = File.ReadAllText(handoff).Split(' ', StringSplitOptions.TrimEntries);
            int systemProcessId = int.Parse(env[0]);
            await using var core = new CoreClient(int.Parse(env[1].Split(':')[1]), env[2]);
            var rpc = core.Service;

            // The profiler server answers only calls that carry its token.
            await using (var stranger = new CoreClient(int.Parse(env[1].Split(':')[1]), "not-the-token"))
            {
                var wrongToken = await Assert.ThrowsAsync<Grpc.Core.RpcException>(() => stranger.Service.GetSessionParametersAsync(new GetSessionParametersRequest()).ResponseAsync);
                Assert.Equal(Grpc.Core.StatusCode.Unauthenticated, wrongToken.StatusCode);
            }
            // A bare channel sends no token at all, which must also be refused as Unauthenticated.
            var channel = new Grpc.Core.Channel(env[1], Grpc.Core.ChannelCredentials.Insecure);
            var noToken = await Assert.ThrowsAsync<Grpc.Core.RpcException>(() => new Rpc.ProfilerService.ProfilerServiceClient(channel).GetSessionParametersAsync(new GetSessionParametersRequest()).ResponseAsync);
            Assert.Equal(Grpc.Core.StatusCode.Unauthenticated, noToken.StatusCode);
            // This channel has no owning client to dispose it, so it is shut down here.
            await channel.ShutdownAsync();

            var runtime = new RuntimeInfoMessage { SystemProcessId = systemProcessId, ExecutablePath = "/bin/sh", MaxProfilerInfoVersion = 10, RuntimePlatform = Rpc.RuntimePlatform.X64, RuntimeType = Rpc.RuntimeType.Core, Version = "10.0.0" };
            Assert.True((await rpc.IsProfilingEnabledAsync(new IsProfilingEnabledRequest { Runtime = runtime })).IsProfilingEnabled);
            // The session parameters report the options' snapshot interval in ticks.
            Assert.Equal(options.SnapshotInterval.Ticks, (await rpc.GetSessionParametersAsync(new GetSessionParametersRequest())).SnapshotInterval);

            long processId = (await rpc.AddProcessAsync(new AddProcessRequest { SystemProcessId = systemProcessId, ExecutablePath = "/bin/sh" })).ProcessId;
            // The wait is started now but only awaited after StopAsync, which is what releases it.
            var waitForDetach = rpc.WaitForDetachAsync(new WaitForDetachRequest { ProcessId = processId }).ResponseAsync;
            long threadId = (await rpc.AddThreadAsync(new AddThreadRequest { ProcessId = processId, SystemThreadId = 7, CreationTime = 1_000, Name = "Main" })).ThreadId;

            // The module is this test assembly: the first profiled method copies it into the file.
            string modulePath = typeof(RecordingTests).Assembly.Location;
            Guid mvid;
            // The module version id sent below is read from the assembly's own metadata, so it
            // matches the file at modulePath.
            using (var peReader = new PEReader(File.OpenRead(modulePath)))
            {
                var reader = peReader.GetMetadataReader();
                mvid = reader.GetGuid(reader.GetModuleDefinition().Mvid);
            }

            // The tokens follow ECMA-335 tables: 0x20 for the assembly row, 0x02 for type
            // definitions and 0x06 for method definitions, each pointing at row 1 or 2.
            var moduleRequest = new AddModuleRequest { FileName = modulePath, ModuleVersionId = ByteString.CopyFrom(mvid.ToByteArray()), Name = "WelvoTec.Tests.dll", AssemblyDefinitionToken = 0x20000001 };
            moduleRequest.Metadata.Add(new MetadataMessage { Token = 0x20000001, AssemblyDefinition = new AssemblyDefinitionMessage { Name = "WelvoTec.Tests", MajorVersion = 1 } });
            moduleRequest.Metadata.Add(TypeDef(0x02000002, "Demo.Worker"));
            long moduleId = (await rpc.AddModuleAsync(moduleRequest)).ModuleId;
            var metadataRequest = new AddModuleMetadataRequest { ModuleId = moduleId };
            // Header 0x20 is the HASTHIS calling convention: an instance method returning void
            // with no parameters.
            metadataRequest.Metadata.Add(new MetadataMessage
            {
                Token = 0x06000001,
                MethodDefinition = new MethodDefinitionMessage
                {
                    DeclaringTypeToken = 0x02000002,
                    Name = "Run",
                    Signature = new SignatureMessage { Header = 0x20, MethodSignature = new MethodSignatureMessage { ReturnType = new SignatureElementMessage { PrimitiveType = new PrimitiveTypeMessage { TypeCode = WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PrimitiveTypeCode.Void } } } },
                },
            });
            // The method's metadata is added before AddType and AddProfiledMethod refer to its
            // tokens.
            await rpc.AddModuleMetadataAsync(metadataRequest);
            long typeId = (await rpc.AddTypeAsync(new AddTypeRequest { ModuleId = moduleId, TypeDefinitionToken = 0x02000002 })).TypeId;
            long methodId = (await rpc.AddProfiledMethodAsync(new AddMethodRequest { ModuleId = moduleId, MethodDefinitionToken = 0x06000001, DeclaringTypeId = typeId })).MethodId;

            var snapshot = new SnapshotMessage { ThreadId = threadId, Time = 10_000 };
            // Index 0 is the root, and its ChildIndexes entry 1 points at the method node added
            // next.
            var root = new CallTreeStatisticMessage { CallType = Rpc.CallType.Root, EnterCount = 1, ElapsedCpuTime = 900, ChildIndexes = { 1 } };
            snapshot.CallTreeStatistics.Add(root);
            // These counts reappear at the end: two leaves read back as a hit count of 2.0, and
            // 600 ticks as CPU time.
            snapshot.CallTreeStatistics.Add(new CallTreeStatisticMessage { CallType = Rpc.CallType.Method, CallData = methodId, EnterCount = 2, LeaveCount = 2, ElapsedCpuTime = 600 });
            // Offset 0 with previous offset -1 stands for the method's first IL line; 600 ticks
            // are read back for it.
            snapshot.MethodStatistics.Add(new MethodStatisticMessage { MethodId = methodId, IlStatistics = { new ILStatisticMessage { Offset = 0, PreviousOffset = -1, EnterCount = 2, ElapsedCpuTime = 600 } } });
            await rpc.AddSnapshotAsync(new AddSnapshotRequest { Snapshot = snapshot });

            // Stopping releases the pending wait; the core then reports that it has detached.
            var stop = session.StopAsync();
            // The timeouts stop a broken handshake from hanging the test.
            await waitForDetach.WaitAsync(TimeSpan.FromSeconds(10));
            await rpc.NotifyDetachedAsync(new NotifyDetachedRequest { ProcessId = processId });
            await stop.WaitAsync(TimeSpan.FromSeconds(30));
            Assert.Equal(ProfilerSessionStatus.Completed, session.Status);
        }
        finally
        {
            // Disposed in finally so the profilee and server are released even if the recording
            // part fails.
            await session.DisposeAsync();
            File.Delete(handoff);
        }

        try
        {
            var database = ProfilerDatabase.Open(path);
            // Id 1 is expected because this is the only method the test registered.
            var method = database.Objects.Methods[1];
            Assert.Equal(("Run", "Worker", "Demo"), (method.MethodDefinition.Name, method.DeclaringType.TypeDefinition.Name, method.DeclaringType.TypeDefinition.Namespace));

            using var connection = database.OpenConnection();
            Assert.NotNull(connection.Headers.PreciseSessionStopTime);
            var nodes = new CallTreeNodeReader(connection);
            // GetChildren(null) returns the top-level nodes, here the single root from the
            // snapshot.
            var rootNode = Assert.Single(nodes.GetChildren(null));
            var methodNode = Assert.Single(nodes.GetChildren(rootNode.Id));
            // CallData holds the method id, which is 1 for the only registered method.
            Assert.Equal(1L, methodNode.CallData);

            long? maxSnapshotId = new SnapshotReader(connection).GetMaxSnapshotId();
            // One snapshot was sent, so the highest snapshot id is 1.
            Assert.Equal(1L, maxSnapshotId);
            // The readers below take the thread filter as the name of this temporary table, which
            // holds thread id 1.
            using var threads = connection.CreateTemporaryIdTable("TestThreads", [1L]);
            // The range runs to 1_000_000 ticks and so covers the snapshot's time of 10_000.
            var everything = new Range<PreciseTimeSpan>(PreciseTimeSpan.Zero, new PreciseTimeSpan(1_000_000));
            var statistic = new CallTreeStatisticReader(connection, "TestThreads", maxSnapshotId).GetNodeStatistic(methodNode.Id, everything);
            Assert.Equal((2.0, 600L), (statistic.HitCount, statistic.ElapsedTime.CpuTime.Ticks));
            var line = Assert.Single(new ILStatisticReader(connection, "TestThreads", maxSnapshotId).GetMethodILStatistics(1, everything));
            Assert.Equal(600L, line.ElapsedTime.CpuTime.Ticks);
        }
        finally
        {
            ProfilerDatabase.Delete(path);
        }
    }

    [Fact]
    public void SessionClock_KeepsTheCounterPrecisionOfTheSessionTimes()
    {
        // Int128 keeps counter * TicksPerSecond from overflowing before the division; a counter of
        // 2_000 at a frequency of 1_000 gives 2 * TicksPerSecond.
        static long Ticks(long counter) => (long)((Int128)counter * PreciseTimeSpan.TicksPerSecond / HighResolutionClock.Frequency);
        // The raw counter is read on both sides of the converted reading, so the converted value
        // must fall between their conversions.
        long before = HighResolutionClock.Counter;
        long time = HighResolutionClock.CounterAsPreciseTimeSpan.Ticks;
        long after = HighResolutionClock.Counter;
        // Ten ticks of slack on each side allow for rounding in either conversion.
        Assert.InRange(time, Ticks(before) - 10, Ticks(after) + 10);
    }
}
