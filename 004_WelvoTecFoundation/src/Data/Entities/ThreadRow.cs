/*
 * Holds one row's values as settable properties. Name may be null, and the other properties are
 * non-nullable.
 */
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Data.Entities;

public class ThreadRow
{
	public long Id { get; set; }
	public long ProcessId { get; set; }
	public int SystemThreadId { get; set; }
	public PreciseTimeSpan CreationTime { get; set; }
	public string? Name { get; set; }
}
