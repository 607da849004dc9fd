/*
 * A time filter that gives a range of precise time spans within a session database.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface ITimeFilter
{
    ISessionDatabase Database { get; }
    Range<PreciseTimeSpan> TimeRange { get; }
}
