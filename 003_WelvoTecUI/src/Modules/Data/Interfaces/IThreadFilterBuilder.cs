/*
 * Collects all threads, single processes or single threads for one session database, then
 * asynchronously builds a thread filter from them on a given connection.
 */
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IThreadFilterBuilder
{
    ISessionDatabase Database { get; }

    void AddAllThreads();
    void AddProcess(long processId);
    void AddThread(long threadId);
    Task<IThreadFilter> CreateFilterAsync(ISessionDatabaseConnection connection,
        CancellationToken cancellationToken = default);
}
