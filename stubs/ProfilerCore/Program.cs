// Stand-in for the native profiler core (a C++ DLL that the CLR loads into the profiled process; it
// is not in the repo). Started as the profiled program by a session, this program sends ProfilerService
// the calls the core sends, in the core's order, describing itself and calls it measured.
using System.Collections;
using System.Globalization;
using System.Reflection;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// Usage: WelvoTec.ProfilerCore [rounds] (default 5; 0 runs until the session stops it).
/// </summary>
internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        string? target = Environment.GetEnvironmentVariable("WELVOTEC_TARGET");
        string? authorizationToken = Environment.GetEnvironmentVariable("WELVOTEC_AUTHORIZATION_TOKEN");
        if (string.IsNullOrEmpty(target) || string.IsNullOrEmpty(authorizationToken))
        {
            Console.Error.WriteLine("WELVOTEC_TARGET and WELVOTEC_AUTHORIZATION_TOKEN are not set: start this program in a profiling session.");
            return 1;
        }

        int rounds = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5;
        var recorder = new CallRecorder();
        using var stop = new CancellationTokenSource();
        var workload = new Workload(recorder);
        var finished = new TaskCompletionSource();
        var thread = new Thread(() =>
        {
            workload.Run(rounds, stop.Token);
            finished.SetResult();
        }) { Name = "Workload", IsBackground = true };

        await using var connection = new ProfilerServiceConnection(target, authorizationToken);
        var service = connection.Service;

        var enabled = await service.IsProfilingEnabledAsync(new IsProfilingEnabledRequest { Runtime = CreateRuntimeInfo() });
        if (!enabled.IsProfilingEnabled)
        {
            // The core stays passive; the program runs unprofiled.
            return 0;
        }

        var parameters = await service.GetSessionParametersAsync(new GetSessionParametersRequest());
        long processId = (await service.AddProcessAsync(new AddProcessRequest
        {
            SystemProcessId = Environment.ProcessId,
            ExecutablePath = Environment.ProcessPath ?? string.Empty,
        })).ProcessId;

        // Stays pending until the session stops; cancelled (dropped) when the program ends first.
        using var dropWait = new CancellationTokenSource();
        var detach = service.WaitForDetachAsync(new WaitForDetachRequest { ProcessId = processId }, cancellationToken: dropWait.Token).ResponseAsync;

        // The managed thread id stands for the operating-system id that the core reads. The
        // creation time counts from the session start, as the session's statistics are read.
        long threadId = (await service.AddThreadAsync(new AddThreadRequest
        {
            ProcessId = processId,
            SystemThreadId = thread.ManagedThreadId,
            CreationTime = recorder.CreationTime - parameters.SessionStartTime,
            Name = thread.Name,
        })).ThreadId;

        var moduleRequest = ModuleMetadata.CreateAddModuleRequest(typeof(Program).Assembly.Location);
        long moduleId = (await service.AddModuleAsync(moduleRequest)).ModuleId;
        long typeId = (await service.AddTypeAsync(new AddTypeRequest { ModuleId = moduleId, TypeDefinitionToken = typeof(Workload).MetadataToken })).TypeId;
        foreach (var method in typeof(Workload).GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
        {
            recorder.MethodIds[method.Name] = (await service.AddProfiledMethodAsync(new AddMethodRequest
            {
                ModuleId = moduleId,
                MethodDefinitionToken = method.MetadataToken,
                DeclaringTypeId = typeId,
            })).MethodId;
        }

        thread.Start();
        using var timer = new PeriodicTimer((TimeSpan)new PreciseTimeSpan(parameters.SnapshotInterval));
        Task tick = timer.WaitForNextTickAsync().AsTask();
        while (true)
        {
            var done = await Task.WhenAny(tick, finished.Task, detach);
            if (done == detach)
            {
                // A stop by hand: the last snapshot, then detached. The workload ends with the process.
                stop.Cancel();
                if (detach.IsCompletedSuccessfully)
                {
                    await service.AddSnapshotAsync(new AddSnapshotRequest { Snapshot = recorder.TakeSnapshot(threadId) });
                    await service.NotifyDetachedAsync(new NotifyDetachedRequest { ProcessId = processId });
                }

                return 0;
            }

            await service.AddSnapshotAsync(new AddSnapshotRequest { Snapshot = recorder.TakeSnapshot(threadId) });
            if (done == finished.Task)
            {
                // The program ends on its own: the pending wait is dropped, no NotifyDetached.
                dropWait.Cancel();
                await detach.ContinueWith(_ => { }, TaskScheduler.Default);
                return 0;
            }

            tick = timer.WaitForNextTickAsync().AsTask();
        }
    }

    private static RuntimeInfoMessage CreateRuntimeInfo()
    {
        var runtime = new RuntimeInfoMessage
        {
            SystemProcessId = Environment.ProcessId,
            ExecutablePath = Environment.ProcessPath ?? string.Empty,
            // The least the host accepts; the stand-in queries no profiling interface.
            MaxProfilerInfoVersion = 2,
            ClrInstanceId = 1,
            RuntimePlatform = Environment.Is64BitProcess ? RuntimePlatform.X64 : RuntimePlatform.X86,
            RuntimeType = RuntimeType.Core,
            MajorVersion = Environment.Version.Major,
            MinorVersion = Environment.Version.Minor,
            BuildNumber = Environment.Version.Build,
            Version = Environment.Version.ToString(),
        };
        runtime.CommandLineArguments.Add(Environment.GetCommandLineArgs());
        foreach (DictionaryEntry variable in Environment.GetEnvironmentVariables())
        {
            runtime.EnvironmentVariables[(string)variable.Key] = (string?)variable.Value ?? string.Empty;
        }

        return runtime;
    }
}
