/*
 * Configures profiling filters asynchronously, taking the current filters and returning a new
 * array with cancellation support.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface IProfilingFilterService
{
    Task<ProfilingFilter[]> ConfigureFiltersAsync(IEnumerable<ProfilingFilter> filters,
        CancellationToken cancellationToken = default);
}
