/*
 * Assigns each reported process a sequential id starting at 1 and queues its row in Processes
 * through AsyncDataWriter, returning the id once the write is enqueued.
 */
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Protobuf;

namespace WelvoTec.Foundation.Hosting;

internal class ProcessWriter
{
    private readonly AsyncDataWriter dataWriter;
    private long nextProcessId = 1;

    public ProcessWriter(AsyncDataWriter dataWriter)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
    }

    public async Task<long> AddProcessAsync(AddProcessRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);
        // The id is taken and incremented before the enqueue, so the returned value matches the
        // inserted row even if the queue runs later.
        var data = new
        {
            Id = nextProcessId++,
            request.SystemProcessId,
            request.ExecutablePath
        };

        await dataWriter.EnqueueAsync(connection =>
        {
            connection.ExecuteNonQuery(@"
                    insert into Processes
                    (Id, SystemProcessId, ExecutablePath)
                    values (@Id, @SystemProcessId, @ExecutablePath)", data);
        }, CancellationToken.None).ConfigureAwait(false);

        return data.Id;
    }
}
