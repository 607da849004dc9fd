/*
 * Computes the duration of a session database asynchronously as a precise time span.
 */
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionDurationService
{
    Task<PreciseTimeSpan> GetDurationAsync(ISessionDatabase database, CancellationToken cancellationToken = default);
}
