/*
 * Async host callbacks: checking whether profiling is enabled for a runtime, waiting on a
 * process's detach, and reporting that a process has detached.
 */
using System.Threading;
using System.Threading.Tasks;

using WelvoTec.Foundation.Session;

namespace WelvoTec.Foundation.Hosting;

interface IProfilerServiceContext
{
    Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken = default);

    Task WaitForDetachAsync(long processId, CancellationToken cancellationToken = default);

    Task NotifyDetachedAsync(long processId, CancellationToken cancellationToken = default);
}
