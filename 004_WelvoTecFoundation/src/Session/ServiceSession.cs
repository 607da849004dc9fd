/*
 * A session for profiling a named Windows service. The constructor takes the service name from the
 * options and splits the argument string into separate arguments for the base session. Before
 * anything starts, ValidateOptionsAsync asks an elevated trigger client for the installed services
 * and fails if the name is not among them.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Trigger;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Represents a <see cref="ProfilerSession"/> that supports profiling a Windows service.
/// </summary>
public class ServiceSession : ServiceProcessSession
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ServiceSession"/> class.
	/// </summary>
	public ServiceSession(ServiceSessionOptions options)
		: base((options ?? throw new ArgumentNullException(nameof(options))).ServiceName ?? throw new ArgumentException("ServiceName is null.", nameof(options)), SplitArguments(options.Arguments), options)
	{
	}

	/// <inheritdoc/>
	protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
	{
		await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);

		var triggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false);
		await using var triggerClientDisposal = triggerClient.ConfigureAwait(false);

		// Service names are compared case-insensitively, so "spooler" matches "Spooler".
		var wasFound = (await triggerClient.GetWindowsServicesAsync(cancellationToken).ConfigureAwait(false))
			.Any(s => s.ServiceName.Equals(ServiceName, StringComparison.OrdinalIgnoreCase));

		if (!wasFound)
		{
			// The user is notified before the exception is thrown.
			Notify(string.Format(Strings.WindowsServiceNotFound, ServiceName), NotificationType.Error);
			throw new InvalidOperationException("The service to profile was not found.");
		}
	}

	private static string[]? SplitArguments(string? arguments)
	{
		// Null, empty and whitespace-only strings give null, which the base turns into an empty
		// argument list.
		if (string.IsNullOrWhiteSpace(arguments))
			return null;

		return ProfilerUtility.SplitCommandLineArguments(arguments);
	}
}
