/*
 * Generates SQL text for the thread selector. One query returns every thread row with its profiled
 * time inside a selected window and its time at the last snapshot. The other pieces are an ORDER
 * BY clause built from sort descriptions and an expression that substitutes a default thread name.
 */
using System.ComponentModel;
using System.Linq;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Foundation.Data.Sql.Builder;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal static class ThreadSelectorSql
{
    /// <summary>
    /// The three string parameters are SQL expressions inlined in parentheses. By default they are
    /// named query parameters, and a caller can pass other expressions instead.
    /// </summary>
    public static string Threads(
        ProfilerTimeType timeType,       
        string selectedBeginTime = "@SelectedBeginTime",
        string selectedEndTime = "@SelectedEndTime",
        string maxSnapshotId = "@MaxSnapshotId")
    {
        // Builds the time expression for one snapshot alias; Total adds CPU and blocking time, and
        // any other enum value throws while the SQL is being built.
        string TimeType(string snapshotTable) =>
            timeType switch
            {
                ProfilerTimeType.Total => $"{snapshotTable}.ProfiledCpuTime + {snapshotTable}.ProfiledBlockingTime",
                ProfilerTimeType.Cpu => $"{snapshotTable}.ProfiledCpuTime",
                ProfilerTimeType.Blocking => $"{snapshotTable}.ProfiledBlockingTime",

                _ => throw Exceptions.Argument.InvalidEnumValue(timeType, nameof(timeType)),
            };

        // Passes snapshot_interpolate the point in time relative to the thread's creation, plus
        // the time and chosen profiled value of the snapshots before and after it. For example, a
        // time of 5 and a creation time of 2 give a first argument of 3.
        string ProfiledTimeAt(string absoluteTime, string previousSnapshotTable, string nextSnapshotTable) => $@"snapshot_interpolate(
                    ({absoluteTime}) - t.CreationTime,
                    {previousSnapshotTable}.Time, {TimeType(previousSnapshotTable)},
                    {nextSnapshotTable}.Time, {TimeType(nextSnapshotTable)})";

        // Each snapshot lookup is limited by maxSnapshotId and tied to the outer thread alias t.
        string PreviousSnapshotTime(string absoluteTime) => SqlStatements.SelectPreviousSnapshotTime(absoluteTime, maxSnapshotId, "t");

        string NextSnapshotTime(string absoluteTime) => SqlStatements.SelectNextSnapshotTime(absoluteTime, maxSnapshotId, "t");

        string LastSnapshotTime() => SqlStatements.SelectLastSnapshotTime(maxSnapshotId, "t.Id");

        ArgumentNullException.ThrowIfNull(selectedBeginTime);
        ArgumentNullException.ThrowIfNull(selectedEndTime);
        ArgumentNullException.ThrowIfNull(maxSnapshotId);

        // Left joins keep threads that have no matching snapshots, and their joined columns are
        // null. ifnull turns a missing difference or missing last-snapshot value into 0, while a
        // null begin or end yields a null SelectedTime. SelectedTime is the end value minus the
        // begin value; for example, 900 at the end and 300 at the begin give 600.
        return $@"
                select t.*,

                    case when ({selectedBeginTime}) is null or ({selectedEndTime}) is null then null
                    else ifnull(
                        {ProfiledTimeAt(selectedEndTime, "es0", "es1")} -
                        {ProfiledTimeAt(selectedBeginTime, "bs0", "bs1")}, 0)
                    end as SelectedTime,
                    
                    ifnull({TimeType("ls")}, 0) as TotalTime

                from Threads t
                left join Snapshots bs0 on bs0.ThreadId = t.Id and bs0.Time = ({PreviousSnapshotTime(selectedBeginTime)})
                left join Snapshots bs1 on bs1.ThreadId = t.Id and bs1.Time = ({NextSnapshotTime(selectedBeginTime)})
                left join Snapshots es0 on es0.ThreadId = t.Id and es0.Time = ({PreviousSnapshotTime(selectedEndTime)})
                left join Snapshots es1 on es1.ThreadId = t.Id and es1.Time = ({NextSnapshotTime(selectedEndTime)})
                left join Snapshots ls on ls.ThreadId = t.Id and ls.Time = ({LastSnapshotTime()})";
    }

    public static string OrderItemsBy(IEnumerable<SortDescription> sortDescriptions)
    {
        ArgumentNullException.ThrowIfNull(sortDescriptions);

        OrderByBuilder orderByBuilder = new();

        foreach (SortDescription sortDescription in sortDescriptions)
        {
            // Only the four displayed columns are accepted, and any other property name throws.
            // This way only these fixed names reach the ORDER BY clause.
            string columnName = sortDescription.PropertyName switch
            {
                nameof(ThreadSelectorItem.Name) => nameof(ThreadSelectorItem.Name),
                nameof(ThreadSelectorItem.Id) => nameof(ThreadSelectorItem.Id),
                nameof(ThreadSelectorItem.SelectedTime) => nameof(ThreadSelectorItem.SelectedTime),
                nameof(ThreadSelectorItem.TotalTime) => nameof(ThreadSelectorItem.TotalTime),
                
                _ => throw new NotImplementedException($"Invalid sort property '{sortDescription.PropertyName}'."),
            };

            // Names sort by the rules of the current culture; the other columns use plain ordering.
            OrderByOptions options = sortDescription.PropertyName switch
            {
                nameof(ThreadSelectorItem.Name) => OrderByOptions.UseCurrentCultureCollation,

                _ => OrderByOptions.None,
            };
                
            // Clauses are appended in sequence order, so the first description is the primary sort
            // key.
            orderByBuilder.OrderBy(columnName, sortDescription.Direction, options);
        }

        return orderByBuilder.ToSql();
    }

    public static string ThreadName(string defaultName)
    {
        ArgumentNullException.ThrowIfNull(defaultName);

        // Yields an expression that uses defaultName, itself an inlined SQL expression, whenever
        // the Name column is null or empty, and the stored name otherwise.
        return $"case when {nameof(ThreadSelectorItem.Name)} is null or {nameof(ThreadSelectorItem.Name)} = '' then ({defaultName}) else {nameof(ThreadSelectorItem.Name)} end";
    }
}
