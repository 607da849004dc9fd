/*
 * Holds one row's values as public settable properties, including an integer Position.
 */
namespace WelvoTec.Foundation.Data.Entities;

public class TypeInstanceArgumentRow
{
	public long Id { get; set; }
	public long ParentTypeInstanceId { get; set; }
	public int Position { get; set; }
	public long ArgumentTypeInstanceId { get; set; }
}
