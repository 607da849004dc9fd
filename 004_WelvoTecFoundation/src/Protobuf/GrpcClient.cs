using System;
using System.Net;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace WelvoTec.Foundation.Protobuf;

/// <summary>
/// Connects to a <see cref="GrpcServer"/> on a loopback port and sends the server's authorization
/// token with every call made through <see cref="CallInvoker"/>.
/// </summary>
public abstract class GrpcClient : IGrpcClient
{
    private readonly Channel channel;

    protected GrpcClient(int port, string authorizationToken)
    {
        ArgumentNullException.ThrowIfNull(authorizationToken);

        var headerValue = AuthorizationInterceptor.GetHeaderValue(authorizationToken);

        channel = new Channel(IPAddress.Loopback.ToString(), port, ChannelCredentials.Insecure);
        CallInvoker = new DefaultCallInvoker(channel).Intercept(metadata =>
        {
            metadata.Add(AuthorizationInterceptor.HeaderName, headerValue);
            return metadata;
        });
    }

    /// <summary>
    /// Gets the invoker that generated clients are built on.
    /// </summary>
    protected CallInvoker CallInvoker { get; }

    public async ValueTask DisposeAsync()
    {
        await channel.ShutdownAsync().ConfigureAwait(false);
        GC.SuppressFinalize(this);
    }
}
