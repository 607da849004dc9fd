using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;
using Microsoft.Extensions.Logging;

namespace WelvoTec.Foundation.Protobuf;

/// <summary>
/// Hosts one gRPC service on a free loopback port. Only calls that carry <see cref="AuthorizationToken"/>
/// are served; others are refused as unauthenticated.
/// </summary>
public abstract class GrpcServer
{
    private readonly Server server;

    protected GrpcServer(ServerServiceDefinition service, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(service);
        ArgumentNullException.ThrowIfNull(logger);

        AuthorizationToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));

        // The last interceptor added runs first, so a call without the token never reaches the
        // logging interceptor or the service.
        server = new Server
        {
            Services = { service.Intercept(new LoggingInterceptor(logger)).Intercept(new AuthorizationInterceptor(AuthorizationToken)) },
            Ports = { new ServerPort(IPAddress.Loopback.ToString(), ServerPort.PickUnused, ServerCredentials.Insecure) }
        };
    }

    /// <summary>
    /// Gets the port the server listens at; 0 until <see cref="Start"/> has bound it.
    /// </summary>
    public int BoundPort => server.Ports.Single().BoundPort;

    /// <summary>
    /// Gets the random token a client must send with every call.
    /// </summary>
    public string AuthorizationToken { get; }

    /// <summary>
    /// Gets the "host:port" address a client connects to.
    /// </summary>
    public string Target => string.Create(CultureInfo.InvariantCulture, $"{IPAddress.Loopback}:{BoundPort}");

    public void Start()
    {
        server.Start();
    }

    public Task ShutdownAsync()
    {
        return server.ShutdownAsync();
    }
}
