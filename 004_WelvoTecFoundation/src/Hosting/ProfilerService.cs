/*
 * Serves the profiler's gRPC calls, turning each request into work on the session database, the
 * service context or the host logger. The session-parameter, profiling-check and detach calls
 * first await DataWriter.FlushAsync and only then read headers or call Context. The registration
 * calls for processes, threads, modules, metadata, types, methods, type instances and exception
 * descriptions all take one shared AsyncLock and hand the request to the matching writer,
 * returning any id it produces. Snapshots and thread renames are instead passed to
 * DataWriter.EnqueueAsync as delegates that write through the connection they are given.
 */
using Grpc.Core;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Session.Filtering.Serialization;
using WelvoTec.Foundation.Session.Filtering;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace WelvoTec.Foundation.Hosting;

/// <summary>
/// Every awaited step (flush, lock wait, enqueue, writer call) receives the call's
/// CancellationToken; Log is the one override that awaits nothing.
/// </summary>
internal class ProfilerService : Rpc.ProfilerService.ProfilerServiceBase
{
    /// <summary>
    /// All dependencies are required: a null argument throws ArgumentNullException naming that
    /// parameter, so no instance exists with a missing collaborator.
    /// </summary>
    public ProfilerService(
        IProfilerServiceContext context,
        IProfilerDatabase database,
        AsyncDataWriter dataWriter,
        ProcessWriter processWriter,
        ThreadWriter threadWriter,
        ModuleWriter moduleWriter,
        MetadataWriter metadataWriter,
        TypeWriter typeWriter,
        MethodWriter methodWriter,
        TypeInstanceWriter typeInstanceWriter,
        ExceptionDescriptionWriter exceptionDescriptionWriter,
        ILogger<ProfilerService> logger
    )
    {
        Context = context ?? throw new ArgumentNullException(nameof(context));
        Database = database ?? throw new ArgumentNullException(nameof(database));
        DataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.processWriter = processWriter ?? throw new ArgumentNullException(nameof(processWriter));
        this.threadWriter = threadWriter ?? throw new ArgumentNullException(nameof(threadWriter));
        this.moduleWriter = moduleWriter ?? throw new ArgumentNullException(nameof(moduleWriter));
        this.metadataWriter = metadataWriter ?? throw new ArgumentNullException(nameof(metadataWriter));
        this.typeWriter = typeWriter ?? throw new ArgumentNullException(nameof(typeWriter));
        this.methodWriter = methodWriter ?? throw new ArgumentNullException(nameof(methodWriter));
        this.typeInstanceWriter = typeInstanceWriter ?? throw new ArgumentNullException(nameof(typeInstanceWriter));
        this.exceptionDescriptionWriter =
            exceptionDescriptionWriter ?? throw new ArgumentNullException(nameof(exceptionDescriptionWriter));
        Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public IProfilerServiceContext Context { get; }

    public IProfilerDatabase Database { get; }

    public AsyncDataWriter DataWriter { get; }

    public ILogger<ProfilerService> Logger { get; }

    /// <summary>
    /// A single lock shared by every Add* registration call, so at most one of them runs its writer
    /// at a time, whichever writer it uses; snapshot, rename, log and the flush-first calls never
    /// take it.
    /// </summary>
    private readonly AsyncLock mutex = new();
    private readonly ProcessWriter processWriter;
    private readonly ThreadWriter threadWriter;
    private readonly ModuleWriter moduleWriter;
    private readonly MetadataWriter metadataWriter;
    private readonly TypeWriter typeWriter;
    private readonly MethodWriter methodWriter;
    private readonly TypeInstanceWriter typeInstanceWriter;
    private readonly ExceptionDescriptionWriter exceptionDescriptionWriter;

    public override async Task<GetSessionParametersResponse> GetSessionParameters(
        GetSessionParametersRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // The flush is awaited before the connection is opened, so the header read below happens
        // only after FlushAsync completes.
        await DataWriter.FlushAsync(context.CancellationToken).ConfigureAwait(false);

        using var connection = Database.OpenConnection();

        // Both headers must already be stored; if either is null the call fails with
        // InvalidOperationException instead of returning partial parameters.
        var sessionStartTime =
            connection.Headers.PreciseSessionStartTime ?? throw new InvalidOperationException(
                $"{nameof(connection.Headers.PreciseSessionStartTime)} header has not been set.");

        var sessionOptions =
            connection.Headers.SessionOptions ?? throw new InvalidOperationException(
                $"{nameof(connection.Headers.SessionOptions)} header has not been set.");

        // The enum casts convert by underlying number, so the session enums and the serialization
        // enums must keep matching values member for member; flags travel as a plain int and both
        // times as tick counts.
        var response = new GetSessionParametersResponse
        {
            SessionStartTime = sessionStartTime.Ticks,
            SnapshotInterval = sessionOptions.SnapshotInterval.Ticks,
            ProfiledMethods = (WelvoTec.Foundation.Session.Filtering.Serialization.MethodFilter)sessionOptions.ProfiledMethods,
            ProfilingLevel = (WelvoTec.Foundation.Session.Filtering.Serialization.ProfilingLevel)sessionOptions.ProfilingLevel,
            ProfilingFlags = (int)sessionOptions.ProfilingFlags
        };

        // Sync profiling filters if the filter is custom.

        if (sessionOptions.ProfiledMethods == WelvoTec.Foundation.Session.Filtering.MethodFilter.Custom)
        {
            // For any other filter mode the response's ProfilingFilters stays empty, even if the
            // session options hold filters.
            foreach (var filter in sessionOptions.ProfilingFilters)
            {
                response.ProfilingFilters.Add(filter.ToMessage());
            }
        }

        return response;
    }

    public override async Task<IsProfilingEnabledResponse> IsProfilingEnabled(
        IsProfilingEnabledRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        await DataWriter.FlushAsync(context.CancellationToken).ConfigureAwait(false);

        // The decision is left entirely to Context; this method only flushes, converts the
        // request's runtime with ToRuntimeInfo and wraps the boolean.
        var isProfilingEnabled = await Context.IsProfilingEnabledAsync(
            request.Runtime.ToRuntimeInfo(),
            context.CancellationToken).ConfigureAwait(false);

        return new IsProfilingEnabledResponse
        {
            IsProfilingEnabled = isProfilingEnabled
        };
    }

    /// <summary>
    /// Runs synchronously and returns an already completed task.
    /// </summary>
    public override Task<LogResponse> Log(LogRequest request, ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // A missing EventId becomes default(EventId), which has id 0 and no name.
        var eventId = request.EventId is null ? default : new EventId(request.EventId.Id, request.EventId.Name);
        // Argument order is kept because the values fill the message template's placeholders in
        // order; one unsupported argument throws before anything is logged.
        var values = request.Arguments.Select(GetLogArgumentValue).ToArray();

        // The level is cast by number, so the RPC level enum must match LogLevel value for value.
        Logger.Log((Microsoft.Extensions.Logging.LogLevel)request.Level, eventId, request.Message, values);

        return Task.FromResult(new LogResponse());
    }

    /// <summary>
    /// Unwraps the protobuf oneof into a boxed value, e.g. Int32Value 5 yields a boxed int 5; an
    /// argument with no value set, or any unlisted case, throws ArgumentException.
    /// </summary>
    private static object GetLogArgumentValue(LogArgumentMessage argument)
    {
        return argument.ValueCase switch
        {
            LogArgumentMessage.ValueOneofCase.BoolValue => argument.BoolValue,
            LogArgumentMessage.ValueOneofCase.Int32Value => argument.Int32Value,
            LogArgumentMessage.ValueOneofCase.Int64Value => argument.Int64Value,
            LogArgumentMessage.ValueOneofCase.FloatValue => argument.FloatValue,
            LogArgumentMessage.ValueOneofCase.DoubleValue => argument.DoubleValue,
            LogArgumentMessage.ValueOneofCase.StringValue => argument.StringValue,
            _ => throw new ArgumentException($"Unsupported argument value {argument.ValueCase}.", nameof(argument))
        };
    }

    public override async Task<NotifyDetachedResponse> NotifyDetached(
        NotifyDetachedRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // Context is told about the detach only after the flush has completed.
        await DataWriter.FlushAsync(context.CancellationToken).ConfigureAwait(false);

        await Context.NotifyDetachedAsync(request.ProcessId, context.CancellationToken).ConfigureAwait(false);

        return new NotifyDetachedResponse();
    }

    public override async Task<WaitForDetachResponse> WaitForDetach(
        WaitForDetachRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // The wait for detach begins only after the flush has completed.
        await DataWriter.FlushAsync(context.CancellationToken).ConfigureAwait(false);

        await Context.WaitForDetachAsync(request.ProcessId, context.CancellationToken).ConfigureAwait(false);

        return new WaitForDetachResponse();
    }

    public override async Task<AddProcessResponse> AddProcess(
        AddProcessRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // The lock is released when `_` is disposed at method end, so it covers both the writer
        // call and building the response; waiting for the lock can be cancelled through the call's
        // token.
        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddProcessResponse
        {
            ProcessId = await processWriter.AddProcessAsync(request, context.CancellationToken).ConfigureAwait(false)
        };
    }

    public override async Task<AddSnapshotResponse> AddSnapshot(AddSnapshotRequest request, ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // The snapshot is written inside the delegate, by a new SnapshotWriter on the connection
        // EnqueueAsync passes in; the delegate captures the request, and this path does not take
        // the registration lock.
        await DataWriter.EnqueueAsync(connection =>
        {
            var writer = new SnapshotWriter(connection);
            writer.WriteSnapshot(request.Snapshot);
        }, 20, context.CancellationToken).ConfigureAwait(false);

        return new AddSnapshotResponse();
    }

    public override async Task<UpdateThreadNameResponse> UpdateThreadName(
        UpdateThreadNameRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        // The SQL parameters bind to these property names, so renaming ThreadId or Name here
        // breaks the statement.
        var data = new { request.ThreadId, request.Name };
        // The update only changes an existing row; if no thread has this id, no row changes.
        await DataWriter.EnqueueAsync(connection =>
        {
            // Update existing thread.

            connection.ExecuteNonQuery("update Threads set Name = @Name where Id = @ThreadId", data);
        }, context.CancellationToken).ConfigureAwait(false);

        return new UpdateThreadNameResponse();
    }

    public override async Task<AddThreadResponse> AddThread(
        AddThreadRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddThreadResponse
        {
            ThreadId = await threadWriter.AddThreadAsync(request, context.CancellationToken).ConfigureAwait(false)
        };
    }

    public override async Task<AddModuleResponse> AddModule(
        AddModuleRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        // Both fields of the writer's result, the module id and HasSymbols, go back to the caller.
        var moduleInfo = await moduleWriter.AddModuleAsync(request, context.CancellationToken).ConfigureAwait(false);
        return new AddModuleResponse { ModuleId = moduleInfo.ModuleId, HasSymbols = moduleInfo.HasSymbols };
    }

    public override async Task<AddModuleMetadataResponse> AddModuleMetadata(
        AddModuleMetadataRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        // Unlike the other registration calls this returns no id; the metadata is keyed by
        // request.ModuleId, the kind of id AddModule returns.
        await metadataWriter.AddMetadataAsync(request.ModuleId, request.Metadata, context.CancellationToken)
            .ConfigureAwait(false);

        return new AddModuleMetadataResponse();
    }

    public override async Task<AddTypeResponse> AddType(
        AddTypeRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddTypeResponse
        {
            TypeId = await typeWriter.AddTypeAsync(request, context.CancellationToken).ConfigureAwait(false)
        };
    }

    public override async Task<AddMethodResponse> AddProfiledMethod(
        AddMethodRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddMethodResponse
        {
            MethodId = await methodWriter.AddMethodAsync(request, context.CancellationToken).ConfigureAwait(false)
        };
    }

    public override async Task<AddTypeInstanceResponse> AddTypeInstance(
        AddTypeInstanceRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddTypeInstanceResponse
        {
            TypeInstanceId = await typeInstanceWriter.AddTypeInstanceAsync(request, context.CancellationToken)
                .ConfigureAwait(false)
        };
    }

    public override async Task<AddExceptionDescriptionResponse> AddExceptionDescription(
        AddExceptionDescriptionRequest request,
        ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);
        ArgumentNullException.ThrowIfNull(context);

        using var _ = await mutex.LockAsync(context.CancellationToken).ConfigureAwait(false);
        return new AddExceptionDescriptionResponse
        {
            ExceptionDescriptionId = await exceptionDescriptionWriter.AddExceptionDescriptionAsync(
                request,
                context.CancellationToken).ConfigureAwait(false)
        };
    }
}
