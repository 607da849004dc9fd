/*
 * Profiles a Windows service by restarting it with the profiler's environment variables, then
 * later returning it and related services to the statuses they had before. AttachProfileesAsync
 * asks an elevated trigger client to start the profiled service and keeps the reset data it
 * returns. DetachProfileesAsync hands that data back when stopping. The static
 * StartProfiledServiceAsync and StopProfiledServiceAsync do the service-level work through
 * ServiceController and the registry, always restoring the registry environment after the start
 * attempt. IsChildProcessAsync treats the first runtime it sees as the service process.
 */
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.Shared;
using Nito.AsyncEx;
using System.Collections.ObjectModel;
using System.ServiceProcess;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// <para>Represents a <see cref="ProfilerSession"/> that profiles a Windows service or another process that was run within the context of a Windows service.</para>
/// </summary>
public abstract class ServiceProcessSession : ProfilerSession
{
	/// <summary>
	/// Serializes IsChildProcessAsync, so two runtimes reporting at the same time cannot both claim
	/// to be the first.
	/// </summary>
	private readonly AsyncLock mutex = new();

	/// <summary>
	/// Set during attach and used only by FormatServiceName. It stays null if fetching the service
	/// info fails.
	/// </summary>
	private WindowsServiceInfoMessage? serviceInfo;
	/// <summary>
	/// Stays null when the start call never returned, and detach then passes an empty array.
	/// </summary>
	private ServiceResetInfoMessage[]? serviceResetInfos;
	/// <summary>
	/// Process ID of the first runtime seen. Every other process ID counts as a child.
	/// </summary>
	private int? serviceProcessId;

	/// <summary>
	/// Initializes a new instance of the <see cref="ServiceProcessSession"/> class.
	/// </summary>
	/// <param name="serviceName">The name of the service to profile. This cannot be <see langword="null"/>.</param>
	/// <param name="serviceArguments">Arguments of the service to profile. This can be <see langword="null"/>.</param>
	/// <param name="options">The profiler session options. This cannot be <see langword="null"/>.</param>
	/// <exception cref="ArgumentNullException">{ <paramref name="serviceName"/> is <see langword="null"/>
	/// - or -
	/// <paramref name="options"/> is <see langword="null"/> }</exception>
	protected ServiceProcessSession(string serviceName, IEnumerable<string>? serviceArguments, ServiceProcessSessionOptions options)
		: base(options)
	{
		// options is read for ServiceTimeout below.
		ArgumentNullException.ThrowIfNull(options);

		ServiceName = serviceName ?? throw new ArgumentNullException(nameof(serviceName));
		// A null argument list becomes an empty collection, so ServiceArguments is never null.
		ServiceArguments = (serviceArguments ?? []).ToReadOnlyCollection();
		ServiceTimeout = options.ServiceTimeout;
	}

	/// <summary>
	/// Gets the name of the Windows service to be profiled.
	/// </summary>
	public string ServiceName { get; }

	/// <summary>
	/// Gets the arguments of the Windows service to be profiled.
	/// </summary>
	public ReadOnlyCollection<string> ServiceArguments { get; }

	/// <summary>
	/// Gets the timeout used when starting and stopping the profiled Windows service.
	/// </summary>
	/// <value>
	/// The service timeout. <see langword="null"/> if there is no timeout.
	/// </value>
	public TimeSpan? ServiceTimeout { get; }

	/// <summary>
	/// With the 30-second default from the options, the token cancels after 30 seconds. A null
	/// timeout gives a token that never cancels on its own. The caller owns and disposes the
	/// source.
	/// </summary>
	private CancellationTokenSource CreateServiceTimeoutCts()
	{
		if (ServiceTimeout is TimeSpan timeout)
			return new CancellationTokenSource(timeout);

		return new CancellationTokenSource();
	}

	/// <inheritdoc/>
	protected override async Task AttachProfileesAsync(CancellationToken cancellationToken)
	{
		await base.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);

		// First instruct the service to start

		var triggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false);
		await using var triggerClientDisposal = triggerClient.ConfigureAwait(false);
		serviceInfo = await triggerClient.GetWindowsServiceAsync(ServiceName, cancellationToken).ConfigureAwait(false);

		using var timeoutCts = CreateServiceTimeoutCts();
		// The linked token fires on either caller cancellation or timeout. The catch block then
		// checks the two sources separately to tell which one fired.
		using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token);

		try
		{
			serviceResetInfos = await triggerClient.StartProfiledServiceAsync(ServiceName, ServiceArguments, GetProfilerEnvironmentVariables(), linkedCts.Token).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			// Caller cancellation surfaces as OperationCanceledException rather than being
			// wrapped. Only after that is the timeout source checked, so a timeout is not mistaken
			// for a plain start failure.
			cancellationToken.ThrowIfCancellationRequested();

			var message = FormatServiceName();

			if (timeoutCts.IsCancellationRequested)
			{
				Notify(string.Format(Strings.WindowsServiceTimeout, message), NotificationType.Error);
				throw new System.TimeoutException("The service is taking too long to start or stop. You may try to increase the service timeout in your session options.", ex);
			}

			Notify(string.Format(Strings.WindowsServiceStartFailed, message), NotificationType.Error);
			throw new InvalidOperationException("Failed to start the profiled service.", ex);
		}
	}

	/// <inheritdoc/>
	protected override async Task DetachProfileesAsync(ProfilerStopReason reason)
	{
		// Failures after the base detach are logged, not thrown, so a service that cannot be reset
		// never fails the detach.
		await base.DetachProfileesAsync(reason).ConfigureAwait(false);

		try
		{
			var triggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges).ConfigureAwait(false);
			await using var triggerClientDisposal = triggerClient.ConfigureAwait(false);

			// No caller token is available here, so only the service timeout bounds the stop.
			using var timeoutCts = CreateServiceTimeoutCts();

			await triggerClient.StopProfiledServiceAsync(ServiceName, serviceResetInfos ?? [], timeoutCts.Token).ConfigureAwait(false);
		}
		catch (Exception ex)
		{
			Logger.LogError(ex, "Failed to reset the service \"{ServiceName}\" to its initial status.", FormatServiceName());
		}
	}

	private string FormatServiceName()
	{
		// Gives "Display Name (name)" once the service info is known. Otherwise it falls back to
		// the configured name.
		if (serviceInfo != null)
			return serviceInfo.DisplayName + " (" + serviceInfo.ServiceName + ")";
		else
			return ServiceName;
	}

	/// <inheritdoc/>
	protected override async Task<bool> IsChildProcessAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
	{
		ArgumentNullException.ThrowIfNull(runtime);

		// We detect child processes here because the service has more than one process

		using var _ = await mutex.LockAsync(cancellationToken).ConfigureAwait(false);

		// The first runtime to arrive claims the service process ID. A later runtime with the same
		// ID returns false, and any other ID returns true.
		if (serviceProcessId == null)
			serviceProcessId = runtime.SystemProcessId;

		return runtime.SystemProcessId != serviceProcessId;
	}

	/// <summary>
	/// Waits until the service is in a stable status, then branches on it. A stopped service has
	/// its own status and its transitive dependencies' statuses recorded, gets the environment, and
	/// is started. A running or paused service has itself and its transitive dependents recorded,
	/// is stopped, gets the environment, and is started again. Its dependents are then restored. A
	/// pending status throws.
	/// </summary>
	internal static async Task<ServiceResetInfoMessage[]> StartProfiledServiceAsync(string serviceName, string[]? serviceArguments,
		IDictionary<string, string> environmentVariables, ILogger logger, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(serviceName);
		ArgumentNullException.ThrowIfNull(environmentVariables);
		ArgumentNullException.ThrowIfNull(logger);

		// Stays null until the registry has been changed. If StopAsync fails first, the finally
		// block leaves the registry alone.
		IDictionary<string, string>? originalEnvironment = null;
		ServiceResetInfoMessage[] serviceResetInfos;

		try
		{
			using var service = new ServiceController(serviceName);
			await service.WaitForNonPendingStatusAsync(cancellationToken).ConfigureAwait(false);
			service.Refresh();

			switch (service.Status)
			{
				case ServiceControllerStatus.Stopped:
					// Statuses are recorded before StartAsync, which may start stopped
					// dependencies, so they reflect the state before any change.
					serviceResetInfos = GetServiceResetInfos(service, s => s.ServicesDependedOn);
					originalEnvironment = SetServiceEnvironment(serviceName, environmentVariables);
					await service.StartAsync(serviceArguments, cancellationToken).ConfigureAwait(false);
					break;
				case ServiceControllerStatus.Running:
				case ServiceControllerStatus.Paused:
					// Dependents are recorded before StopAsync stops them, so their Running or
					// Paused status is kept for restoring.
					serviceResetInfos = GetServiceResetInfos(service, s => s.DependentServices);
					await service.StopAsync(cancellationToken).ConfigureAwait(false);
					originalEnvironment = SetServiceEnvironment(serviceName, environmentVariables);
					await service.StartAsync(serviceArguments, cancellationToken).ConfigureAwait(false);
					// The profiled service is filtered out, so it stays running as just started
					// rather than being set back to its recorded status.
					await ResetServicesAsync(serviceResetInfos.Where(i => !i.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase)), logger, cancellationToken).ConfigureAwait(false);
					break;
				default:
					throw new InvalidOperationException("Service has a pending status.");
			}
		}
		finally
		{
			// Only the variable names the profiler set are reverted. Runs on success and on
			// failure.
			if (originalEnvironment != null)
				ResetServiceEnvironment(serviceName, originalEnvironment, environmentVariables.Keys);
		}

		return serviceResetInfos;
	}

	/// <summary>
	/// Returns at once if the service is already stopped, and then restores no other service.
	/// Otherwise it stops the service and its dependents, then sets every recorded service to its
	/// recorded status. The list includes the profiled service itself, so one that was running is
	/// started again, this time with the restored registry environment.
	/// </summary>
	internal static async Task StopProfiledServiceAsync(string serviceName, IEnumerable<ServiceResetInfoMessage> serviceResetInfos, ILogger logger, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(serviceName);
		ArgumentNullException.ThrowIfNull(serviceResetInfos);
		ArgumentNullException.ThrowIfNull(logger);

		using var service = new ServiceController(serviceName);
		await service.WaitForNonPendingStatusAsync(cancellationToken).ConfigureAwait(false);
		service.Refresh();

		if (service.Status == ServiceControllerStatus.Stopped)
			return;

		await service.StopAsync(cancellationToken).ConfigureAwait(false);

		await ResetServicesAsync(serviceResetInfos, logger, cancellationToken).ConfigureAwait(false);
	}

	private static IDictionary<string, string> SetServiceEnvironment(string serviceName, IDictionary<string, string> environmentVariables)
	{
		// Merges rather than replaces. For original {A=1} and profiler {A=2, B=3}, the registry
		// gets {A=2, B=3} and {A=1} is returned for the later reset.
		var originalEnvironment = ServiceHelper.GetServiceEnvironment(serviceName);
		var environment = new Dictionary<string, string>(originalEnvironment, StringComparer.OrdinalIgnoreCase);

		foreach (var variable in environmentVariables)
			environment[variable.Key] = variable.Value;

		ServiceHelper.SetServiceEnvironment(serviceName, environment);

		return originalEnvironment;
	}

	/// <summary>
	/// Re-reads the registry and reverts only the named variables, so other changes made in the
	/// meantime survive. Continuing the example with names A and B: A goes back to 1 and B is
	/// removed.
	/// </summary>
	private static void ResetServiceEnvironment(string serviceName, IDictionary<string, string> originalEnvironment, IEnumerable<string> modifiedVariableNames)
	{
		var environment = ServiceHelper.GetServiceEnvironment(serviceName);

		foreach (var variableName in modifiedVariableNames)
		{
			if (originalEnvironment.TryGetValue(variableName, out var value))
				environment[variableName] = value;
			else
				environment.Remove(variableName);
		}

		ServiceHelper.SetServiceEnvironment(serviceName, environment);
	}

	/// <summary>
	/// A failure for one service is logged and the loop moves on to the next. Cancellation still
	/// propagates, through ThrowIfCancellationRequested.
	/// </summary>
	private static async Task ResetServicesAsync(IEnumerable<ServiceResetInfoMessage> resetInfos, ILogger logger, CancellationToken cancellationToken)
	{
		foreach (var resetInfo in resetInfos)
		{
			try
			{
				using var service = new ServiceController(resetInfo.ServiceName);
				await service.SetStatusAsync(resetInfo.Status, cancellationToken).ConfigureAwait(false);
			}
			catch (Exception ex)
			{
				cancellationToken.ThrowIfCancellationRequested();

				logger.LogWarning(ex, "Failed to reset status of service {ServiceName} to {ServiceStatus}.", resetInfo.ServiceName, resetInfo.Status);
			}
		}
	}

	private static ServiceResetInfoMessage[] GetServiceResetInfos(ServiceController currentService, Func<ServiceController, IEnumerable<ServiceController>> furtherServicesSelector)
	{
		var resetInfos = new Dictionary<string, ServiceResetInfoMessage>(StringComparer.OrdinalIgnoreCase);
		CollectServiceResetInfos(currentService, furtherServicesSelector, resetInfos);
		return resetInfos.Values.ToArray();
	}

	/// <summary>
	/// Depth-first walk keyed by service name, compared case-insensitively. A service reached by
	/// more than one path, or by a cycle, is recorded once, with the status seen on the first
	/// visit. Refresh ensures that status is current.
	/// </summary>
	private static void CollectServiceResetInfos(ServiceController currentService, Func<ServiceController, IEnumerable<ServiceController>> furtherServicesSelector, Dictionary<string, ServiceResetInfoMessage> resetInfos)
	{
		if (resetInfos.ContainsKey(currentService.ServiceName))
			return;

		currentService.Refresh();

		resetInfos.Add(currentService.ServiceName, new ServiceResetInfoMessage(currentService.ServiceName, currentService.Status));

		foreach (var nextService in furtherServicesSelector(currentService))
			CollectServiceResetInfos(nextService, furtherServicesSelector, resetInfos);
	}
}
