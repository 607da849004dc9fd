/*
 * Checks the startup handshake between a parent and a trigger process, with both sides running in
 * this one test process. Both servers are started first so that each has a bound port and an
 * authorization token. The trigger side then uses a parent client to report its own port and
 * token. The parent service raises TriggerReady with those values, and the test uses them to open
 * a process client and start a short shell command.
 */
using Microsoft.Extensions.Logging.Abstractions;
using WelvoTec.Foundation.Trigger;

namespace WelvoTec.Tests.Session;

public class TriggerHandshakeTests
{
    [Fact]
    public async Task TriggerReportsReady_ThenParentReachesTheTriggerService()
    {
        // The parent side, as TriggerManager sets it up before it starts a trigger process.
        var parentService = new TriggerParentService();
        var ready = new TaskCompletionSource<TriggerReadyEventArgs>();
        // TrySetResult rather than SetResult, so a second TriggerReady event cannot throw inside
        // the event handler.
        parentService.TriggerReady += (_, e) => ready.TrySetResult(e);
        var parentServer = new TriggerParentServer(parentService, NullLogger<TriggerParentServer>.Instance);
        parentServer.Start();

        // The trigger side, as the trigger program starts it with the parent's port and token.
        var processServer = new TriggerProcessServer(new TriggerProcessService(NullLogger<TriggerProcessService>.Instance), NullLogger<TriggerProcessServer>.Instance);
        processServer.Start();
        try
        {
            await using (var parentClient = new TriggerParentClient(parentServer.BoundPort, parentServer.AuthorizationToken))
            {
                await parentClient.NotifyTriggerReadyAsync(processServer.BoundPort, processServer.AuthorizationToken);
            }

            // WaitAsync turns a missing event into a TimeoutException after ten seconds instead of
            // letting the test hang.
            var readyArgs = await ready.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(processServer.BoundPort, readyArgs.Port);

            await using ITriggerProcessClient client = new TriggerProcessClient(readyArgs.Port, readyArgs.AuthorizationToken);
            bool windows = OperatingSystem.IsWindows();
            // The shell is chosen per platform and the command exits at once; only the returned
            // process id is checked.
            int processId = await client.StartProcessAsync(windows ? "cmd.exe" : "/bin/sh", windows ? "/c exit 0" : "-c \"exit 0\"");
            Assert.True(processId > 0);
        }
        finally
        {
            await processServer.ShutdownAsync();
            await parentServer.ShutdownAsync();
        }
    }
}
