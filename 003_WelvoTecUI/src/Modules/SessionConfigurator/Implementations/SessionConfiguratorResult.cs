using WelvoTec.Foundation.Session;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// Session configurator result.
/// </summary>
/// <param name="sessionOptions">The profiling session options.</param>
internal class SessionConfiguratorResult(ProfilerSessionOptions sessionOptions) : ISessionConfiguratorResult
{
    /// <inheritdoc/>
    public ProfilerSessionOptions SessionOptions { get; } = sessionOptions ?? throw new ArgumentNullException(nameof(sessionOptions));
}
