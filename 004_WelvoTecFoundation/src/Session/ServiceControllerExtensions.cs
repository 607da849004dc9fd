using System.ServiceProcess;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Extensions to the types <see cref="ServiceController"/>.
/// </summary>
internal static class ServiceControllerExtensions
{
	/// <summary>
	/// Starts a service asynchronously.
	/// </summary>
	/// <param name="service">The service to be started.</param>
	/// <param name="arguments">Arguments to be passed to the service.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task StartAsync(this ServiceController service, string[]? arguments = null, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		// Dependencies are started first, recursively, because the service manager will not start
		// a service while a service it depends on is stopped or still changing state.
		foreach (var requiredService in service.ServicesDependedOn)
		{
			// A dependency that is mid-transition is waited out first, so the Stopped check below
			// sees a settled status.
			await WaitForNonPendingStatusAsync(requiredService, cancellationToken).ConfigureAwait(false);

			requiredService.Refresh();

			if (requiredService.Status == ServiceControllerStatus.Stopped)
				await StartAsync(requiredService, cancellationToken: cancellationToken).ConfigureAwait(false);
		}

		// A null or empty argument array takes the parameterless Start overload, so no empty
		// argument list is passed to the service.
		if (arguments is not { Length: > 0 })
			service.Start();
		else
			service.Start(arguments);

		// Start only issues the request, so the task completes once the status poll reports
		// Running.
		await WaitForStatusAsync(service, ServiceControllerStatus.Running, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Stops a service asynchronously.
	/// </summary>
	/// <param name="service">The service to be stopped.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task StopAsync(this ServiceController service, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		// Dependent services have to be stopped before this one, or Stop fails; each is stopped
		// recursively, after its own dependents.
		foreach (var dependentService in service.DependentServices)
		{
			await WaitForNonPendingStatusAsync(dependentService, cancellationToken).ConfigureAwait(false);

			dependentService.Refresh();

			// A dependent that is Running or Paused is stopped; one already Stopped is left alone.
			if (dependentService.Status != ServiceControllerStatus.Stopped)
				await StopAsync(dependentService, cancellationToken).ConfigureAwait(false);
		}

		// Stop only issues the request, so the poll below waits for Stopped.
		service.Stop();

		await WaitForStatusAsync(service, ServiceControllerStatus.Stopped, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Pauses a service asynchronously.
	/// </summary>
	/// <param name="service">The service to be paused.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task PauseAsync(this ServiceController service, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		// Pause returns at once; completion is observed by polling for Paused.
		service.Pause();
		await WaitForStatusAsync(service, ServiceControllerStatus.Paused, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Continues a service asynchronously.
	/// </summary>
	/// <param name="service">The service to be continued.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task ContinueAsync(this ServiceController service, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		// Continue returns at once; the poll waits until the status is back to Running.
		service.Continue();
		await WaitForStatusAsync(service, ServiceControllerStatus.Running, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Sets a service to the specified status.
	/// </summary>
	/// <param name="service">The service to be set.</param>
	/// <param name="status">The desired status of the service.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	/// <exception cref="ArgumentException"><paramref name="status"/> is a pending status.</exception>
	/// <exception cref="InvalidOperationException"><paramref name="service"/> has a pending status.</exception>
	public static async Task SetStatusAsync(this ServiceController service, ServiceControllerStatus status, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		// Only Stopped, Running and Paused can be targets, because a pending status is never
		// something to wait for as an end state.
		if (ServiceHelper.IsPendingStatus(status))
			throw new ArgumentException("Cannot set service to a pending status.", nameof(status));

		// The service is let settle first, so the switch below only sees a stable status.
		await WaitForNonPendingStatusAsync(service, cancellationToken).ConfigureAwait(false);

		service.Refresh();

		var currentStatus = service.Status;
		var desiredStatus = status;

		// When the current status already equals the desired one, no inner case matches and
		// nothing is done.
		switch (currentStatus)
		{
			case ServiceControllerStatus.Stopped:
				switch (desiredStatus)
				{
					case ServiceControllerStatus.Running:
						await StartAsync(service, cancellationToken: cancellationToken).ConfigureAwait(false);
						break;
					// A stopped service cannot be paused directly; it is started and then paused.
					case ServiceControllerStatus.Paused:
						await StartAsync(service, cancellationToken: cancellationToken).ConfigureAwait(false);
						await PauseAsync(service, cancellationToken).ConfigureAwait(false);
						break;
				}

				break;
			case ServiceControllerStatus.Paused:
				switch (desiredStatus)
				{
					case ServiceControllerStatus.Stopped:
						await StopAsync(service, cancellationToken).ConfigureAwait(false);
						break;
					case ServiceControllerStatus.Running:
						await ContinueAsync(service, cancellationToken).ConfigureAwait(false);
						break;
				}

				break;
			case ServiceControllerStatus.Running:
				switch (desiredStatus)
				{
					case ServiceControllerStatus.Stopped:
						await StopAsync(service, cancellationToken).ConfigureAwait(false);
						break;
					case ServiceControllerStatus.Paused:
						await PauseAsync(service, cancellationToken).ConfigureAwait(false);
						break;
				}

				break;
			// Only reached if the status turned pending again between the wait and the refresh.
			default:
				throw new InvalidOperationException(
					$"Cannot set status of Windows service \"{service.DisplayName}\" to {desiredStatus} while its status is {currentStatus}.");
		}
	}

	/// <summary>
	/// Awaits until the specified service reaches a status asynchronously.
	/// </summary>
	/// <param name="service">The service to observe.</param>
	/// <param name="desiredStatus">The service status to wait for.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task WaitForStatusAsync(this ServiceController service, ServiceControllerStatus desiredStatus,
		CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		await WaitUntilAsync(service, () =>
		{
			// Refresh is required because ServiceController caches Status until it is refreshed.
			service.Refresh();
			return service.Status == desiredStatus;
		}, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Awaits until the specified service reaches a stable, non-pending status asynchronously.
	/// </summary>
	/// <param name="service">The service to observe.</param>
	/// <param name="cancellationToken">The token to monitor for cancellation requests.</param>
	/// <returns>A task.</returns>
	/// <exception cref="ArgumentNullException"><paramref name="service"/> is <see langword="null"/>.</exception>
	public static async Task WaitForNonPendingStatusAsync(this ServiceController service, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);

		await WaitUntilAsync(service, () =>
		{
			service.Refresh();
			return !ServiceHelper.IsPendingStatus(service.Status);
		}, cancellationToken).ConfigureAwait(false);
	}

	/// <summary>
	/// Polls every 250 ms with no limit of its own; only the token ends a wait for a status that
	/// never comes, and cancelling throws OperationCanceledException.
	/// </summary>
	private static async Task WaitUntilAsync(this ServiceController service, Func<bool> desiredCondition, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(service);
		ArgumentNullException.ThrowIfNull(desiredCondition);

		while (!desiredCondition())
			await Task.Delay(250, cancellationToken).ConfigureAwait(false);
	}
}
