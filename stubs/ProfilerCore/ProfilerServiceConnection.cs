// Part of the stand-in for the native profiler core: its connection to the session's ProfilerService.
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.ProfilerCore;

/// <summary>
/// Connects to the target a session hands on in WELVOTEC_TARGET ("host:port" on loopback) and sends
/// its token with every call.
/// </summary>
internal sealed class ProfilerServiceConnection : GrpcClient
{
    public ProfilerServiceConnection(string target, string authorizationToken)
        : base(int.Parse(target[(target.LastIndexOf(':') + 1)..], System.Globalization.CultureInfo.InvariantCulture), authorizationToken)
    {
        Service = new ProfilerService.ProfilerServiceClient(CallInvoker);
    }

    public ProfilerService.ProfilerServiceClient Service { get; }
}
