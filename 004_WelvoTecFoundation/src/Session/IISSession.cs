using System.Collections.ObjectModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Trigger.Rpc;
using Microsoft.Extensions.Logging;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// A session that profiles Internet Information Server processes.
/// </summary>
public class IISSession : ServiceProcessSession
{
    private readonly IISSessionImplementation implementation;

    /// <summary>
    /// Initializes a new instance of the <see cref="IISSession"/> class.
    /// </summary>
    public IISSession(IISSessionOptions options)
        : base(IISSessionImplementation.ActivationServiceName, null, options)
    {
        ArgumentNullException.ThrowIfNull(options, nameof(options));

        // The delegates pass the session's own members, so the shared implementation can notify
        // and log through this session.
        implementation = new IISSessionImplementation(
            TriggerManager,
            Logger,
            Notify,
            LogRuntimeNotProfiled,
            options.ProfiledItems,
            options.BrowserUrl,
            options.CanonicalBrowserName);
    }

    /// <summary>
    /// Gets a list of items to be profiled.
    /// </summary>
    public ReadOnlyCollection<IISItemSelector> ProfiledItems => implementation.ProfiledItems;

    /// <summary>
    /// Gets the URL of the web browser to be launched (optional).
    /// </summary>
    public string? BrowserUrl => implementation.BrowserUrl;

    /// <summary>
    /// Gets the canonical name of the web browser to be launched (optional). If this value is not set, the default browser is used.
    /// </summary>
    public string? CanonicalBrowserName => implementation.CanonicalBrowserName;

    protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);

        // Note: We take advantage of RPC client commands to verify that the Profiler Trigger has the right
        // privileges.
        await implementation.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);
    }

    protected override async Task OnStartAsync(CancellationToken cancellationToken)
    {
        await base.OnStartAsync(cancellationToken).ConfigureAwait(false);

        await implementation.OnStartAsync(cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Symbol folders come from the profiled applications' physical paths, put after the user's
    /// folders.
    /// </summary>
    protected override async Task<IEnumerable<string>> GetSymbolSearchDirectoriesAsync(CancellationToken cancellationToken)
    {
        var pdbDirectories = await implementation.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);

        // Put the user-configured directories first so that they're searched first.
        var userSymbolSearchDirectories = await base.GetSymbolSearchDirectoriesAsync(cancellationToken).ConfigureAwait(false);
        return userSymbolSearchDirectories.Concat(pdbDirectories);
    }

    protected override async Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime, nameof(runtime));

        // The pool check runs before the base checks, so processes of other pools are rejected
        // first.
        if (!await implementation.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false))
        {
            return false;
        }

        return await base.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false);
    }

    protected override bool ProfileChildProcesses => true;
}
