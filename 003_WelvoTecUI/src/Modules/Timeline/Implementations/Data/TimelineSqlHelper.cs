using System;
using System.Linq;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Data;

/// <summary>
///   Provides SQL helper methods for timeline aggregation operations.
/// </summary>
internal static class TimelineSqlHelper
{
	/// <summary>
	///   Generates a SQL expression that calculates the amount difference between two valuer tables for the specified
	///   columns.
	/// </summary>
	/// <param name="currentValueTable">The name of the table containing the current values.</param>
	/// <param name="previousValueTable">The name of the table containing the previous values.</param>
	/// <param name="columns">The array of column names to be used in the calculation.</param>
	/// <returns>
	///   A SQL expression that sums the differences between the current and previous values for the specified columns.
	///   The expression is wrapped in parentheses for safe embedding in larger queries.
	/// </returns>
	public static string AmountExpression(string currentValueTable, string previousValueTable, string[] columns)
	{
		ArgumentException.ThrowIfNullOrEmpty(currentValueTable);
		ArgumentException.ThrowIfNullOrEmpty(previousValueTable);
		ArgumentNullException.ThrowIfNull(columns);

		// Names are inserted as-is, not quoted. A previous value missing after a LEFT JOIN counts
		// as 0. An empty column array yields "()".
		return "(" + string.Join(" + ", columns.Select(column => $"({currentValueTable}.{column} - ifnull({previousValueTable}.{column}, 0))")) + ")";
	}

	/// <summary>
	///   Generates a SQL query to retrieve new snapshots based on the specified filters and processed snapshot ID.
	/// </summary>
	/// <param name="threadFilterTableName">The name of the temporary table containing filtered thread IDs.</param>
	/// <param name="maxProcessedSnapshotId">The maximum snapshot ID that has already been processed.</param>
	/// <returns>
	///   A SQL query that retrieves snapshots matching the filters and greater than the specified <paramref name="maxProcessedSnapshotId" />, along
	///   with their previous snapshot times.
	/// </returns>
	public static string NewSnapshots(string threadFilterTableName, string maxProcessedSnapshotId)
	{
		ArgumentException.ThrowIfNullOrEmpty(threadFilterTableName);
		ArgumentException.ThrowIfNullOrEmpty(maxProcessedSnapshotId);

		// Taken as SQL text, so "null" selects every snapshot. PreviousTime is null for a thread's
		// first snapshot.
		return $"""
		        select s.*,
		            (
		                select max(p.Time)
		                from Snapshots p
		                where
		                    p.ThreadId = s.ThreadId and
		                    p.Time < s.Time
		            ) as PreviousTime
		        from Snapshots s
		        inner join {threadFilterTableName} t on t.Id = s.ThreadId
		        where {maxProcessedSnapshotId} is null or s.Id > {maxProcessedSnapshotId}
		        """;
	}
}
