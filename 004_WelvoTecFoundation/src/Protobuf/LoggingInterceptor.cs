/*
 * Wraps all four gRPC server handler kinds (unary, client streaming, server streaming and duplex)
 * so that any exception escaping a call is logged with the call's host and method and then
 * rethrown. Nothing is swallowed, so whatever sits outside the interceptor still sees the same
 * exception. Cancellations are logged at Debug level and every other exception at Error.
 */
using System;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;
using Microsoft.Extensions.Logging;

namespace WelvoTec.Foundation.Protobuf;

#pragma warning disable CA1031
internal class LoggingInterceptor : Interceptor
{
    private readonly ILogger logger;

    public LoggingInterceptor(ILogger logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public override async Task<TResponse> ClientStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, ServerCallContext context, ClientStreamingServerMethod<TRequest, TResponse> continuation)
    {
        try
        {
            return await base.ClientStreamingServerHandler(requestStream, context, continuation).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log(ex, context);

            // A bare throw rethrows the caught exception with its original stack trace intact.
            throw;
        }
    }

    public override async Task DuplexStreamingServerHandler<TRequest, TResponse>(IAsyncStreamReader<TRequest> requestStream, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, DuplexStreamingServerMethod<TRequest, TResponse> continuation)
    {
        try
        {
            await base.DuplexStreamingServerHandler(requestStream, responseStream, context, continuation).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log(ex, context);

            throw;
        }
    }

    public override async Task ServerStreamingServerHandler<TRequest, TResponse>(TRequest request, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, ServerStreamingServerMethod<TRequest, TResponse> continuation)
    {
        try
        {
            await base.ServerStreamingServerHandler(request, responseStream, context, continuation).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log(ex, context);

            throw;
        }
    }

    public override async Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        try
        {
            return await base.UnaryServerHandler(request, context, continuation).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Log(ex, context);

            throw;
        }
    }

    private void Log(Exception ex, ServerCallContext context)
    {
        var logLevel = LogLevel.Error;

        // TaskCanceledException derives from OperationCanceledException, so it is also downgraded
        // to Debug.
        if (ex is OperationCanceledException)
        {
            logLevel = LogLevel.Debug;
        }

        // Only the host and method name go into the structured log argument; request contents are
        // not logged.
        logger.Log(logLevel, ex, "gRPC server-side exception. {Context}", new { context.Host, context.Method });
    }
}
