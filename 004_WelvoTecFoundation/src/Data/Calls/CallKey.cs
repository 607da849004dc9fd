/*
 * Value-equal identity of a call node; the row overload copies the row's type and data.
 */
using WelvoTec.Foundation.Data.Entities;

namespace WelvoTec.Foundation.Data.Calls;

public readonly record struct CallKey(CallType CallType, long CallData)
{
    public CallKey(CallTreeNodeRow node) : this((node ?? throw new ArgumentNullException(nameof(node))).CallType, node.CallData) { }
}
