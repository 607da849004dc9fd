using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.Foundation.Trigger;

public interface ITriggerManager
{
    /// <summary>
    /// Create a gRPC client for the specified platform.
    /// </summary>
    /// <param name="platform">Specify the trigger platform to start.</param>
    /// <param name="flags">Trigger manager flags.</param>
    /// <param name="cancellationToken">A cancellation token to cancel creating a client.</param>
    /// <returns>The gRPC client.</returns>
    Task<ITriggerProcessClient> CreateClientAsync(TriggerPlatform platform, TriggerFlags flags = TriggerFlags.None, CancellationToken cancellationToken = default);

    /// <summary>
    /// When true, creating a client with elevated privileges needs the user's consent first.
    /// </summary>
    bool IsElevationConsentRequired { get; }

    /// <summary>
    /// Raised when the value of IsElevationConsentRequired changes, so callers can refresh any
    /// consent prompt.
    /// </summary>
    event EventHandler? ElevationConsentChanged;
}
