using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// A profiler session that profiles an IIS 10.0 application.
/// </summary>
public class IIS10Session : ProfilerSession
{
    /// <summary>
    /// Holds the shared IIS logic; every override below delegates to it, so the order in which base
    /// and implementation run is the main thing each override decides.
    /// </summary>
    private readonly IISSessionImplementation implementation;

    /// <summary>
    /// Filled only when StartIISProfilingAsync succeeds; stays null if attaching failed or never
    /// ran, and detach then passes an empty array instead.
    /// </summary>
    private ApplicationPoolResetInfoMessage[]? applicationPoolResetInfos;

    /// <summary>
    /// Initializes a new profiler session.
    /// </summary>
    /// <param name="options">The options to use when starting the session.</param>
    /// <exception cref="ArgumentNullException"><paramref name="options"/> is <see langword="null"/>.</exception>
    public IIS10Session(IIS10SessionOptions options)
        : base(options)
    {
        // The base constructor has already received options, so this check only guards the
        // implementation setup below.
        ArgumentNullException.ThrowIfNull(options);

        // The activation service and app pool checks are switched off for this session type, and
        // IIS 10.0 is the lowest version accepted.
        implementation = new IISSessionImplementation(
            TriggerManager,
            Logger,
            Notify,
            LogRuntimeNotProfiled,
            options.ProfiledItems,
            options.BrowserUrl,
            options.CanonicalBrowserName)
        {
            IsActivationServiceCheckEnabled = false,
            IsAppPoolCheckEnabled = false,
            MinimumRequiredIISVersion = new Version(10, 0),
        };
    }

    /// <summary>
    /// Gets the list of profiled items.
    /// </summary>
    public ReadOnlyCollection<IISItemSelector> ProfiledItems => implementation.ProfiledItems;

    /// <summary>
    /// Gets the absolute or relative URL to a page that should be immediately opened in the browser.
    /// </summary>
    /// <value>
    /// <para>
    /// An absolute or relative URL to a page that should be immediately opened in the browser.
    /// </para>
    /// <para>
    /// If <see cref="ProfilerSessionOptions.StartupMode"/> does not equal <see cref="StartupMode.StartProfilingImmediately"/>,
    /// the browser is not opened and this property is ignored.
    /// </para>
    /// <para>If the value is <see langword="null"/>, the browser is not automatically opened.</para>
    /// <para>If the value is an empty string, the URL of the first <see cref="IISServerItem"/> is opened in the browser.</para>
    /// <para>Defaults to <see langword="null"/>.</para>
    /// </value>
    public string? BrowserUrl => implementation.BrowserUrl;

    /// <summary>
    /// Gets the canonical name for a known browser.
    /// </summary>
    /// <value>
    /// <para>The canonical name of a known browser ('IE' for Internet Explorer or 'Chrome' for Google Chrome).</para>
    /// <para>
    /// Must be <see langword="null"/> when a <see cref="BrowserUrl"/> has been specified.
    /// </para>
    /// <para>When this property is not <see langword="null"/>, <see cref="ProfilerSessionOptions.StartupMode"/> must equal <see cref="StartupMode.StartProfilingImmediately"/>.</para>
    /// </value>
    public string? CanonicalBrowserName => implementation.CanonicalBrowserName;

    /// <summary>
    /// Validates if the specified options are valid for profiling this particular application type.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);
        // Base validation runs first so general option errors are reported before IIS-specific
        // ones.
        await implementation.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Called when the session is started asynchronously.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    protected override async Task OnStartAsync(CancellationToken cancellationToken)
    {
        await base.OnStartAsync(cancellationToken).ConfigureAwait(false);
        await implementation.OnStartAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Determines the directories to search for symbols and PDBs.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains a sequence of directories to search for symbols and PDBs.
    /// </returns>
    protected override async Task<IEnumerable<string>> GetSymbolSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        IEnumerable<string> pdbDirectories = await implementation.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);
        // Base directories come first in the result, so they are searched before the IIS
        // application PDB directories.
        return (await base.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false)).Concat(pdbDirectories);
    }

    /// <summary>
    /// Determines whether a particular process that was started after the start of the session should be profiled.
    /// </summary>
    /// <param name="runtime">Information about the runtime being initialized in the profilee.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// The task result contains <see langword="true"/> to profile the started process, or <see langword="false"/> otherwise.
    /// </returns>
    protected override async Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime);

        // The IIS filter runs before the base check, so processes outside the profiled application
        // pools are rejected without consulting the base rules.
        if (!await implementation.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false))
            return false;

        return await base.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Determines whether this session is for the profilee or one of its child processes.
    /// </summary>
    /// <param name="runtime">Information about the runtime being initialized in the profilee.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A task that represents the async operation.</returns>
    protected override Task<bool> IsChildProcessAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        // Any process that is not a w3wp.exe worker counts as a child process; the file name
        // comparison ignores case.
        return Task.FromResult(!Path.GetFileName(runtime.ExecutablePath).Equals("w3wp.exe", StringComparison.OrdinalIgnoreCase));
    }

    /// <inheritdoc />
    protected override bool ProfileChildProcesses => true;

    /// <summary>
    /// Called before attaching the profilers.
    /// </summary>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>
    /// A task that represents the asynchronous operation.
    /// </returns>
    protected override async Task AttachProfileesAsync(CancellationToken cancellationToken)
    {
        await base.AttachProfileesAsync(cancellationToken).ConfigureAwait(false);

        // IIS profiling is configured through an elevated trigger client, and the client is
        // disposed before any failure escapes.
        await using (ITriggerProcessClient triggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken).ConfigureAwait(false))
        {
            try
            {
                // The returned reset information is kept so that detach can restore the
                // application pools to their earlier state.
                applicationPoolResetInfos = await triggerClient.StartIISProfilingAsync(implementation.ProfiledApplicationPoolNames, GetProfilerEnvironmentVariables(), cancellationToken).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // A cancelled start propagates as cancellation rather than being reported to the
                // user as an IIS failure.
                cancellationToken.ThrowIfCancellationRequested();

                // The user is notified before the exception is thrown, so the failure is visible
                // even if callers only log the exception.
                Notify(Strings.IISProfilingStartFailed, NotificationType.Error);
                throw new InvalidOperationException("Failed to start IIS profiling.", e);
            }
        }
    }

    /// <summary>
    /// Detaches the profilers asynchronously.
    /// </summary>
    /// <param name="reason">Specifies why profiling is stopped.</param>
    protected override async Task DetachProfileesAsync(ProfilerStopReason reason)
    {
        // Base detach runs first; the IIS reset below still runs even if nothing was started,
        // using an empty array.
        await base.DetachProfileesAsync(reason).ConfigureAwait(false);

        try
        {
            // No cancellation token is passed here, so cleanup during stop cannot be cancelled.
            await using ITriggerProcessClient triggerClient = await TriggerManager.CreateClientAsync(TriggerFlags.ElevatedPrivileges).ConfigureAwait(false);
            await triggerClient.StopIISProfilingAsync(applicationPoolResetInfos ?? []).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed so that a failed IIS reset does not stop the session
            // from shutting down.
            Logger.LogError(ex, "The profiled IIS applications could not be reset to their original status.");
        }
    }
}
