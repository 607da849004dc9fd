using Grpc.Core;
using Microsoft.Extensions.Logging.Abstractions;
using WelvoTec.Foundation.Trigger;

namespace WelvoTec.Tests.Hosting;

public class GrpcServerTests
{
    [Fact]
    public async Task Server_AnswersCallsWithItsTokenAndRefusesOthers()
    {
        var service = new TriggerParentService();
        var ready = new List<TriggerReadyEventArgs>();
        service.TriggerReady += (_, e) => ready.Add(e);
        var server = new TriggerParentServer(service, NullLogger<TriggerParentServer>.Instance);
        server.Start();
        try
        {
            await using (var client = new TriggerParentClient(server.BoundPort, server.AuthorizationToken))
            {
                await client.NotifyTriggerReadyAsync(4711, "trigger-token");
            }

            var e = Assert.Single(ready);
            Assert.Equal((4711, "trigger-token"), (e.Port, e.AuthorizationToken));

            await using (var client = new TriggerParentClient(server.BoundPort, "not-the-token"))
            {
                var wrongToken = await Assert.ThrowsAsync<RpcException>(() => client.NotifyTriggerReadyAsync(1, "x"));
                Assert.Equal(StatusCode.Unauthenticated, wrongToken.StatusCode);
            }

            // A core connects to Target (WELVOTEC_TARGET); without the token it is refused too.
            var channel = new Channel(server.Target, ChannelCredentials.Insecure);
            try
            {
                var noToken = await Assert.ThrowsAsync<RpcException>(() =>
                    new Foundation.Trigger.Rpc.TriggerParentService.TriggerParentServiceClient(channel)
                        .NotifyTriggerReadyAsync(new Foundation.Trigger.Rpc.NotifyTriggerReadyRequest()).ResponseAsync);
                Assert.Equal(StatusCode.Unauthenticated, noToken.StatusCode);
            }
            finally
            {
                await channel.ShutdownAsync();
            }

            Assert.Single(ready);
        }
        finally
        {
            await server.ShutdownAsync();
        }
    }
}
