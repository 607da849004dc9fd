/*
 * Registers snapshot_interpolate, which estimates a counter at a thread-relative time by linear
 * interpolation between the snapshots just before and just after that time, with fallbacks when
 * either neighbour is missing.
 */
using System;
using Microsoft.Data.Sqlite;

namespace WelvoTec.Foundation.Data.Sql.Functions;

internal static class SnapshotInterpolateFunction
{
    public const string Name = "snapshot_interpolate";

    public static void Register(SqliteConnection connection)
    {
        ArgumentNullException.ThrowIfNull(connection);

        connection.CreateFunction<double?, double?, double?, double?, double?, double?>(Name, Invoke, isDeterministic: true);
    }

    public static double? Invoke(double? time, double? previousTime, double? previousValue, double? nextTime, double? nextValue)
    {
        if (time is null)
            return null;

        // At or before thread creation every counter is taken as zero.
        if (time <= 0)
            return 0;

        if (previousTime is not null)
        {
            previousValue ??= 0;
        }
        else
        {
            // With no earlier snapshot, thread start counts as a zero reading.
            previousTime = 0;
            previousValue = 0;
        }

        if (nextTime is not null)
        {
            nextValue ??= 0;
        }
        else
        {
            // With no later snapshot, the last known value is held.
            return previousValue;
        }

        // Equal times occur when the time lands exactly on a snapshot; returning early avoids
        // dividing by zero.
        if (previousTime == nextTime)
            return previousValue;

        return Interpolate(time.Value, previousTime.Value, previousValue.Value, nextTime.Value, nextValue.Value);
    }

    /// <summary>
    /// For time 15 between (10, 100) and (20, 300): 100 + 5 × 200 / 10 = 200.
    /// </summary>
    private static double Interpolate(double time, double time0, double value0, double time1, double value1)
        => value0 + ((time - time0) * (value1 - value0) / (time1 - time0));
}
