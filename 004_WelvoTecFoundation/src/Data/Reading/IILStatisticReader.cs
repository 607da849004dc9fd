/*
 * Reads IL-level statistics of a method over a time range and checks whether a method has any.
 */
using System.Collections.Generic;

using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Reading;

public interface IILStatisticReader : IStatisticReader, IProfilingReader
{
    bool HasMethodILStatistics(long methodId);

    IEnumerable<ILStatisticSpan> GetMethodILStatistics(long methodId, Range<PreciseTimeSpan> timeRange);
}
