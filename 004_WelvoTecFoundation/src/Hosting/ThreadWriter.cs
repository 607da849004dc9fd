/*
 * Gives each announced thread a sequential id, starting at 1 and kept in memory, and queues its
 * Threads row on the shared AsyncDataWriter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Hosting.Rpc;

namespace WelvoTec.Foundation.Hosting;

internal class ThreadWriter
{
    private readonly AsyncDataWriter dataWriter;
    private long nextThreadId = 1;

    public ThreadWriter(AsyncDataWriter dataWriter)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
    }

    public async System.Threading.Tasks.Task<long> AddThreadAsync(AddThreadRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        // The id is taken before the insert is queued and captured in this data. The caller
        // therefore gets back the same value that is stored.
        var data = new { Id = this.nextThreadId++, request.ProcessId, request.SystemThreadId, request.CreationTime, request.Name };

        await dataWriter.EnqueueAsync(connection => connection.ExecuteNonQuery(
            """
            insert into Threads
            (Id, ProcessId, SystemThreadId, CreationTime, Name)
            values (@Id, @ProcessId, @SystemThreadId, @CreationTime, @Name)
            """, data)).ConfigureAwait(continueOnCapturedContext: false);

        return data.Id;
    }
}
