/*
 * Runs session configuration asynchronously, starting from optional session options, and returns a
 * result or null.
 */
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Session;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface ISessionConfiguratorService
{
    Task<ISessionConfiguratorResult?> ConfigureSessionAsync(ProfilerSessionOptions? sessionOptions = null,
        CancellationToken cancellationToken = default);
}
