using Grpc.Core;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.Foundation.Trigger;

/// <summary>
/// Represents the server running in a trigger host process responding to requests from the WelvoTec UI.
/// </summary>
public class TriggerProcessServer : GrpcServer
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    public TriggerProcessServer(TriggerProcessService service, ILogger<TriggerProcessServer> logger)
        : base(Rpc.TriggerProcessService.BindService(service), logger) { }
}
