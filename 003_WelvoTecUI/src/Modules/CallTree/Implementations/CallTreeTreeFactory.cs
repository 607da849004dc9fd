/*
 * Delegate that builds an ICallTreeTree for one database from a thread filter, a time range of
 * PreciseTimeSpan values and an optional maximum snapshot id.
 */
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations;

internal delegate ICallTreeTree CallTreeTreeFactory(
    ISessionDatabase database,
    IThreadFilter threadFilter,
    Range<PreciseTimeSpan> timeRange,
    long? maxSnapshotId);
