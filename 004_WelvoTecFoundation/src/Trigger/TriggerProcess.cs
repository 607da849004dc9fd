using System;

namespace WelvoTec.Foundation.Trigger;

/// <summary>
/// Represents a trigger service process that runs and controls elevated operations on the service host to initiate profiled processes on-demand.
/// </summary>
internal class TriggerProcess
{
    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    public TriggerProcess(TriggerPlatform platform, TriggerFlags flags, int port, string authorizationToken)
    {
        Platform = platform;
        Flags = flags;
        Port = port;
        // Port and flags are taken as given; only the token is checked, since a client built from
        // this instance needs it to authorize.
        AuthorizationToken = authorizationToken ?? throw new ArgumentNullException(nameof(authorizationToken));
    }

    /// <summary>
    /// Gets the platform (x86 or x64) that the trigger process is running on.
    /// </summary>
    public TriggerPlatform Platform { get; }

    /// <summary>
    /// Gets a combination of <see cref="TriggerFlags"/> that describes the trigger configuration.
    /// </summary>
    public TriggerFlags Flags { get; }

    /// <summary>
    /// Gets the port the trigger process is listening at.
    /// </summary>
    public int Port { get; }

    /// <summary>
    /// Gets the authorization token to be presented for authorization when connecting to the trigger process.
    /// </summary>
    public string AuthorizationToken { get; }

    /// <summary>
    /// Each call creates a new client and connection; the caller owns it and must dispose it.
    /// </summary>
    public ITriggerProcessClient CreateClient()
    {
        return new TriggerProcessClient(Port, AuthorizationToken);
    }
}
