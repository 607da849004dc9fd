/*
 * Checks every incoming gRPC call of all four kinds against a token fixed at construction. Each
 * handler calls Authorize before its continuation, so a refused call throws an RpcException with
 * Unauthenticated and never reaches the service or any interceptor behind this one. GetHeaderValue
 * is public and static so that the client and the server build the header string the same way.
 */
using System;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace WelvoTec.Foundation.Protobuf;

/// <summary>
/// Refuses every server call whose metadata does not carry the expected authorization token.
/// </summary>
internal class AuthorizationInterceptor : Interceptor
{
    /// <summary>
    /// The metadata key the token travels under, as "Bearer &lt;token&gt;".
    /// </summary>
    public const string HeaderName = "authorization";

    /// <summary>
    /// The full header value, prefix included, is built once, so each call only compares two
    /// strings.
    /// </summary>
    private readonly string expectedValue;

    public AuthorizationInterceptor(string authorizationToken)
    {
        ArgumentNullException.ThrowIfNull(authorizationToken);

        expectedValue = GetHeaderValue(authorizationToken);
    }

    /// <summary>
    /// For example, the token "AB12" gives "Bearer AB12".
    /// </summary>
    public static string GetHeaderValue(string authorizationToken) => "Bearer " + authorizationToken;

    public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        Authorize(context);

        return continuation(request, context);
    }

    public override Task<TResponse> ClientStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, ServerCallContext context, ClientStreamingServerMethod<TRequest, TResponse> continuation)
    {
        Authorize(context);

        return continuation(requestStream, context);
    }

    public override Task ServerStreamingServerHandler<TRequest, TResponse>(TRequest request, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, ServerStreamingServerMethod<TRequest, TResponse> continuation)
    {
        Authorize(context);

        return continuation(request, responseStream, context);
    }

    public override Task DuplexStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, DuplexStreamingServerMethod<TRequest, TResponse> continuation)
    {
        Authorize(context);

        return continuation(requestStream, responseStream, context);
    }

    private void Authorize(ServerCallContext context)
    {
        // The comparison is ordinal and case-sensitive, so a missing header, a wrong prefix or a
        // different token is refused.
        if (context.RequestHeaders.GetValue(HeaderName) != expectedValue)
        {
            throw new RpcException(new Status(StatusCode.Unauthenticated, "Invalid authorization token."));
        }
    }
}
