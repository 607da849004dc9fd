using Google.Protobuf;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Trigger.Rpc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace WelvoTec.Foundation.Trigger;

/// <summary>
/// Represents the trigger process client in the parent process, i.e. the WelvoTec client, communicating with a trigger process service.
/// </summary>
public class TriggerProcessClient : GrpcClient, ITriggerProcessClient
{
    /// <summary>
    /// Generated stub sharing the base class's call invoker, so every call carries the
    /// authorization token given to the constructor.
    /// </summary>
    private readonly Rpc.TriggerProcessService.TriggerProcessServiceClient client;

    /// <summary>
    /// Creates a new client.
    /// </summary>
    public TriggerProcessClient(int port, string authorizationToken) : base(port, authorizationToken)
    {
        client = new Rpc.TriggerProcessService.TriggerProcessServiceClient(CallInvoker);
    }

    /// <summary>
    /// Asynchronously starts a process on the trigger service host computer and returns its process identifier.
    /// </summary>
    /// <param name="executablePath">The path to the executable to start.</param>
    /// <param name="arguments">The arguments passed to the executable.</param>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<int> StartProcessAsync(string executablePath, string? arguments = null, System.Threading.CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(executablePath);

        // A null argument list is sent as an empty string because protobuf string fields cannot
        // hold null.
        var request = new StartProcessRequest { ExecutablePath = executablePath, Arguments = arguments ?? string.Empty };
        var response = await client.StartProcessAsync(request, cancellationToken: cancellationToken);

        return response.ProcessId;
    }

    /// <summary>
    /// Asynchronously gets the GUID of the currently active power sceheme on the trigger service host computer.
    /// </summary>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<Guid> GetActivePowerSchemeAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        var request = new GetActivePowerSchemeRequest();
        var response = await client.GetActivePowerSchemeAsync(request, cancellationToken: cancellationToken);

        // The GUID travels as its 16-byte ToByteArray form; this must match the byte order the
        // helper used to encode it, or the scheme comes back scrambled.
        return new Guid(response.PowerSchemeGuid.ToByteArray());
    }

    /// <summary>
    /// Asynchronously gets processor throttle settings from the trigger service host computer.
    /// </summary>
    /// <param name="powerScheme">The GUID of the power scheme for which to retrieve the processor throttle settings.</param>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<ProcessorThrottleMessage> GetProcessorThrottleAsync(Guid powerScheme, System.Threading.CancellationToken cancellationToken = default)
    {
        // Encoded the same way GetActivePowerSchemeAsync decodes, so a GUID read from that method
        // can be passed straight back.
        var request = new GetProcessorThrottleRequest { PowerSchemeGuid = ByteString.CopyFrom(powerScheme.ToByteArray()) };
        var response = await client.GetProcessorThrottleAsync(request, cancellationToken: cancellationToken);

        return response.Throttle;
    }

    public async Task SetProcessorThrottleAsync(Guid powerScheme, ProcessorThrottleMessage throttle, System.Threading.CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(throttle);

        // The scheme GUID is copied into a ByteString; the throttle message is placed in the
        // request as is.
        var request = new SetProcessorThrottleRequest { PowerSchemeGuid = ByteString.CopyFrom(powerScheme.ToByteArray()), Throttle = throttle };
        await client.SetProcessorThrottleAsync(request, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// The returned reset infos describe the state to restore and are meant to be passed unchanged
    /// to StopProfiledServiceAsync for the same service.
    /// </summary>
    async Task<ServiceResetInfoMessage[]> ITriggerProcessClient.StartProfiledServiceAsync(string serviceName, IEnumerable<string>? serviceArguments, IDictionary<string, string>? environmentVariables, System.Threading.CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(serviceName);

        var request = new StartProfiledServiceRequest { ServiceName = serviceName };

        // Null arguments or environment variables are left out, which protobuf treats the same as
        // empty lists or maps.
        if (serviceArguments != null)
        {
            request.ServiceArguments.AddRange(serviceArguments);
        }

        if (environmentVariables != null)
        {
            // Adding a map rejects duplicate keys and null values, so the dictionary must not hold
            // null values.
            request.EnvironmentVariables.Add(environmentVariables);
        }

        var response = await client.StartProfiledServiceAsync(request, cancellationToken: cancellationToken);

        // Copied to an array so the caller does not hold the response's repeated field.
        return response.ServiceResetInfos.ToArray();
    }

    async Task ITriggerProcessClient.StopProfiledServiceAsync(string serviceName, IEnumerable<ServiceResetInfoMessage> serviceResetInfos, System.Threading.CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(serviceName);
        ArgumentNullException.ThrowIfNull(serviceResetInfos);

        var request = new StopProfiledServiceRequest { ServiceName = serviceName };

        // An empty sequence is allowed and sends a request with no reset infos.
        request.ServiceResetInfos.AddRange(serviceResetInfos);

        await client.StopProfiledServiceAsync(request, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Asynchronously gets Windows services installed on the trigger service host computer.
    /// </summary>
    public async Task<WindowsServiceInfoMessage[]> GetWindowsServicesAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        var request = new GetWindowsServicesRequest();
        var response = await client.GetWindowsServicesAsync(request, cancellationToken: cancellationToken);

        return response.Services.ToArray();
    }

    /// <summary>
    /// Asynchronously gets a specific Windows service installed on the trigger service host computer.
    /// </summary>
    /// <param name="serviceName">The name of the service.</param>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<WindowsServiceInfoMessage> GetWindowsServiceAsync(string serviceName, System.Threading.CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(serviceName);

        var request = new GetWindowsServiceRequest { ServiceName = serviceName };
        var response = await client.GetWindowsServiceAsync(request, cancellationToken: cancellationToken);

        return response.Service;
    }

    /// <summary>
    /// Asynchronously gets Internet Information Services (IIS) configuration information from the trigger service host computer.
    /// </summary>
    public async Task<IISConfigurationMessage> GetIISConfigurationAsync(System.Threading.CancellationToken cancellationToken)
    {
        var request = new GetIISConfigurationRequest();
        var response = await client.GetIISConfigurationAsync(request, cancellationToken: cancellationToken);

        return response.Configuration;
    }

    /// <summary>
    /// Unlike the service variant, both arguments are required here; pass empty collections rather
    /// than null.
    /// </summary>
    async Task<ApplicationPoolResetInfoMessage[]> ITriggerProcessClient.StartIISProfilingAsync(IEnumerable<string> profiledApplicationPoolNames, IDictionary<string, string> environmentVariables, System.Threading.CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(profiledApplicationPoolNames);
        ArgumentNullException.ThrowIfNull(environmentVariables);

        var request = new StartIISProfilingRequest();

        request.ProfiledApplicationPoolNames.AddRange(profiledApplicationPoolNames);
        // Keys must be unique and values non-null, as protobuf map fields reject nulls.
        request.EnvironmentVariables.Add(environmentVariables);

        var response = await client.StartIISProfilingAsync(request, cancellationToken: cancellationToken);

        // Keep these reset infos and hand them to StopIISProfilingAsync to undo the changes made
        // to the pools.
        return response.ApplicationPoolResetInfos.ToArray();
    }

    async Task ITriggerProcessClient.StopIISProfilingAsync(IEnumerable<ApplicationPoolResetInfoMessage> applicationPoolResetInfos, System.Threading.CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(applicationPoolResetInfos);

        var request = new StopIISProfilingRequest();

        request.ApplicationPoolResetInfos.AddRange(applicationPoolResetInfos);

        await client.StopIISProfilingAsync(request, cancellationToken: cancellationToken);
    }

    /// <summary>
    /// Asynchronously gets information about a process running on the trigger service host computer.
    /// </summary>
    /// <param name="processId">The identifier of the process.</param>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<ProcessInfoMessage> GetProcessInfoAsync(int processId, System.Threading.CancellationToken cancellationToken = default)
    {
        var request = new GetProcessInfoRequest { ProcessId = processId };
        var response = await client.GetProcessInfoAsync(request, cancellationToken: cancellationToken);
        return response.ProcessInfo;
    }

    /// <summary>
    /// Asynchronously gets information about all processes running on the trigger service host computer.
    /// </summary>
    /// <param name="cancellationToken">A token to observe while waiting for the task to complete.</param>
    public async Task<ProcessInfoMessage[]> GetProcessInfosAsync(System.Threading.CancellationToken cancellationToken = default)
    {
        var request = new GetProcessInfosRequest();
        var response = await client.GetProcessInfosAsync(request, cancellationToken: cancellationToken);
        return response.ProcessInfos.ToArray();
    }

    /// <summary>
    /// A null timeout is converted by ToDuration; the cancellation token still bounds the whole
    /// call on the client side.
    /// </summary>
    async Task<AttachResultMessage[]> ITriggerProcessClient.AttachToProcessAsync(int processId, Guid profilerCallback, AttachClientDataMessage clientData, TimeSpan? timeout, System.Threading.CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(clientData);

        var request = new AttachToProcessRequest
        {
            ProcessId = processId,
            ProfilerCallbackGuid = ByteString.CopyFrom(profilerCallback.ToByteArray()),
            ClientData = clientData,
            Timeout = timeout.ToDuration(),
        };
        var response = await client.AttachToProcessAsync(request, cancellationToken: cancellationToken);
        return response.Results.ToArray();
    }
}
