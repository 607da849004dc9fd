/*
 * Holds one row's values as public settable properties, namely the Id and ThreadId numbers, the
 * PreciseTimeSpan time values and two long counts. The parameterless constructor allows
 * QueryCommand to fill it by column name.
 */
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Data.Entities;

public class SnapshotRow
{
	public long Id { get; set; }
	public long ThreadId { get; set; }
	public PreciseTimeSpan Time { get; set; }
	public PreciseTimeSpan ProfiledCpuTime { get; set; }
	public PreciseTimeSpan ProfiledBlockingTime { get; set; }
	public PreciseTimeSpan UnprofiledCpuTime { get; set; }
	public PreciseTimeSpan UnprofiledBlockingTime { get; set; }
	public long ProfiledExceptionThrowCount { get; set; }
	public long UnprofiledExceptionThrowCount { get; set; }
}
