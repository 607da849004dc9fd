/*
 * Hosts ProfilerService over gRPC by binding it with BindService and passing the binding and
 * logger to GrpcServer.
 */
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.Foundation.Hosting;

internal class ProfilerServer : GrpcServer
{
    public ProfilerServer(ProfilerService service, ILogger<ProfilerServer> logger)
        : base(Rpc.ProfilerService.BindService(service), logger) { }
}
