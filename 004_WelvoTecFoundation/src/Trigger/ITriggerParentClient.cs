/*
 * Declares a gRPC client contract with one cancellable call that reports a port number and an
 * authorization token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Grpc.Core;

using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Trigger;

public interface ITriggerParentClient : IGrpcClient
{
    Task NotifyTriggerReadyAsync(Int32 port, String authorizationToken, CancellationToken cancellationToken = default);
}
