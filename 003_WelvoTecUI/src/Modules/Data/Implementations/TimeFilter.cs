/*
 * Time filter value: a database paired with a time range, compared by value.
 */
using System;

using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class TimeFilter : ITimeFilter
{
    public ISessionDatabase Database { get; }

    public Range<PreciseTimeSpan> TimeRange { get; }

    public TimeFilter(ISessionDatabase database, Range<PreciseTimeSpan> timeRange)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        TimeRange = timeRange;
    }

    /// <summary>
    /// Equality by database and range lets DistinctUntilChanged in DataService skip a new filter
    /// equal to the current one. The == operator is not overloaded and still compares references.
    /// </summary>
    public override bool Equals(object? obj)
    {
        return obj is TimeFilter t
            && Database.Equals(t.Database)
            && TimeRange.Equals(t.TimeRange);
    }

    public override int GetHashCode() => HashCode.Combine(Database, TimeRange);
}
