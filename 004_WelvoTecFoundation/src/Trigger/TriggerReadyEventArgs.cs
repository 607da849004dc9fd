namespace WelvoTec.Foundation.Trigger;

/// <summary>
/// What a started trigger process reports to its parent: the port of its own server and the token
/// that calls to it must carry.
/// </summary>
public class TriggerReadyEventArgs : EventArgs
{
    public TriggerReadyEventArgs(int port, string authorizationToken)
    {
        Port = port;
        AuthorizationToken = authorizationToken ?? throw new ArgumentNullException(nameof(authorizationToken));
    }

    public int Port { get; }

    public string AuthorizationToken { get; }
}
