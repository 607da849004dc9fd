using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Core;

/// <summary>
/// The times of a call tree node in one snapshot, named like the columns of the CallTreeStatistics table.
/// </summary>
internal interface ICallTreeNodeStatistics
{
    PreciseTimeSpan ElapsedCpuTime { get; }
    PreciseTimeSpan ElapsedBlockingTime { get; }
}
