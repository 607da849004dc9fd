/*
 * A session database that opens connections asynchronously and exposes a profiler object cache.
 */
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionDatabase
{
    Task<ISessionDatabaseConnection> OpenConnectionAsync(CancellationToken cancellationToken = default);

    IProfilerObjectCache Objects { get; }
}
