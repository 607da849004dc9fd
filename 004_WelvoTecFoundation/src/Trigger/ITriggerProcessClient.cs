/*
 * Declares a gRPC client contract for process, power scheme, Windows service and IIS operations,
 * with every call asynchronous and cancellable. Several calls chain by type: the Guid returned by
 * GetActivePowerSchemeAsync is the kind of value the throttle getter and setter take, and each
 * Start call returns reset-info messages of the type its matching Stop call accepts. Members
 * marked internal can be called only from inside this assembly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Grpc.Core;

using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Trigger;

public interface ITriggerProcessClient : IGrpcClient
{
    /// <summary>
    /// Arguments default to null, so a caller may pass only the executable path.
    /// </summary>
    Task<Int32> StartProcessAsync(String executablePath, String? arguments = null, CancellationToken cancellationToken = default);

    Task<Guid> GetActivePowerSchemeAsync(CancellationToken cancellationToken = default);

    Task<ProcessorThrottleMessage> GetProcessorThrottleAsync(Guid powerScheme, CancellationToken cancellationToken = default);

    Task SetProcessorThrottleAsync(Guid powerScheme, ProcessorThrottleMessage throttle, CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the reset infos that StopProfiledServiceAsync accepts for the same service name.
    /// </summary>
    internal Task<ServiceResetInfoMessage[]> StartProfiledServiceAsync(String serviceName, IEnumerable<String> serviceArguments, IDictionary<String, String> environmentVariables, CancellationToken cancellationToken = default);

    internal Task StopProfiledServiceAsync(String serviceName, IEnumerable<ServiceResetInfoMessage> serviceResetInfos, CancellationToken cancellationToken = default);

    Task<WindowsServiceInfoMessage[]> GetWindowsServicesAsync(CancellationToken cancellationToken = default);

    Task<WindowsServiceInfoMessage> GetWindowsServiceAsync(String serviceName, CancellationToken cancellationToken = default);

    Task<IISConfigurationMessage> GetIISConfigurationAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Returns the application pool reset infos that StopIISProfilingAsync accepts.
    /// </summary>
    internal Task<ApplicationPoolResetInfoMessage[]> StartIISProfilingAsync(IEnumerable<String> profiledApplicationPoolNames, IDictionary<String, String> environmentVariables, CancellationToken cancellationToken = default);

    internal Task StopIISProfilingAsync(IEnumerable<ApplicationPoolResetInfoMessage> applicationPoolResetInfos, CancellationToken cancellationToken = default);

    Task<ProcessInfoMessage> GetProcessInfoAsync(Int32 processId, CancellationToken cancellationToken = default);

    Task<ProcessInfoMessage[]> GetProcessInfosAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// The timeout is nullable, so a caller can pass null instead of a TimeSpan; results come back
    /// as an array.
    /// </summary>
    internal Task<AttachResultMessage[]> AttachToProcessAsync(Int32 processId, Guid profilerCallback, AttachClientDataMessage clientData, TimeSpan? timeout, CancellationToken cancellationToken = default);
}
