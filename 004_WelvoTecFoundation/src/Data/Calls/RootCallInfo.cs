/*
 * Describes the top node of a call tree: it keeps the raw call data and sends visitors to
 * VisitRoot.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class RootCallInfo : CallInfo
{
    public RootCallInfo(long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.Root;

    public override long CallData { get; }

    public override string Name => "Root";

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitRoot(this);
    }
}
