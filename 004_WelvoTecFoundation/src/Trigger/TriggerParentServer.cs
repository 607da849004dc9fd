using System;
using System.Threading.Tasks;
using Grpc.Core;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Trigger;

/// <summary>
/// Represents the server in the parent process, i.e. the WelvoTec client, receiving messages from the trigger process.
/// </summary>
internal class TriggerParentServer : GrpcServer
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public TriggerParentServer(TriggerParentService service, ILogger<TriggerParentServer> logger)
        : base(Rpc.TriggerParentService.BindService(service), logger) { }
}

/// <summary>
/// Represents the RPC service in the parent process, which can be called from the trigger process.
/// </summary>
internal class TriggerParentService : Rpc.TriggerParentService.TriggerParentServiceBase
{
    /// <summary>
    /// Called by the trigger process once it is listening; the request carries the port and token
    /// the parent needs to connect back.
    /// </summary>
    public override Task<NotifyTriggerReadyResponse> NotifyTriggerReady(NotifyTriggerReadyRequest request, ServerCallContext context)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Raised synchronously before replying, so the trigger's call does not complete until
        // every TriggerReady handler has returned.
        OnTriggerReady(new TriggerReadyEventArgs(request.Port, request.AuthorizationToken));

        return Task.FromResult(new NotifyTriggerReadyResponse());
    }

    /// <summary>
    /// Handlers receive the trigger's own port and token, which differ from the ones used to reach
    /// this parent service.
    /// </summary>
    public event EventHandler<TriggerReadyEventArgs> TriggerReady;

    protected virtual void OnTriggerReady(TriggerReadyEventArgs e)
    {
        TriggerReady?.Invoke(this, e);
    }
}
