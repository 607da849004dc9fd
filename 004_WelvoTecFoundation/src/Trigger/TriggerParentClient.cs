using Nito.Disposables;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Trigger.Rpc;
using System;
using System.Threading.Tasks;

namespace WelvoTec.Foundation.Trigger;

/// <summary>
///  Represents the client in the parent process, i.e. the WelvoTec client, talking to the trigger parent service.
/// </summary>
public class TriggerParentClient : GrpcClient, ITriggerParentClient
{
    /// <summary>
    /// Generated gRPC stub built over the base class's call invoker, so calls go through the
    /// connection and authorization set up by the base.
    /// </summary>
    private readonly Rpc.TriggerParentService.TriggerParentServiceClient client;

    /// <summary>
    /// Creates a new client.
    /// </summary>
    public TriggerParentClient(int port, string authorizationToken) : base(port, authorizationToken)
    {
        client = new Rpc.TriggerParentService.TriggerParentServiceClient(CallInvoker);
    }

    /// <inheritdoc />
    public async Task NotifyTriggerReadyAsync(int port, string authorizationToken, System.Threading.CancellationToken cancellationToken = default)
    {
        // The token is checked here because protobuf string fields reject null when assigned,
        // which would otherwise fail deep inside the request build.
        ArgumentNullException.ThrowIfNull(authorizationToken);

        var request = new NotifyTriggerReadyRequest { Port = port, AuthorizationToken = authorizationToken };

        await client.NotifyTriggerReadyAsync(request, cancellationToken: cancellationToken);
    }
}
