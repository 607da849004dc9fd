using WelvoTec.Foundation.Data.Calls;

namespace WelvoTec.Foundation.Data.Entities;

/// <summary>
/// Row of one call tree node; ParentId is null for a root node, and CallData identifies the call
/// within its CallType (a method id for method calls).
/// </summary>
public class CallTreeNodeRow
{
	public long Id { get; set; }
	public long? ParentId { get; set; }
	public CallType CallType { get; set; }
	public long CallData { get; set; }
}
