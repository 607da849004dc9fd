/*
 * Describes an assembly-load node: it keeps the raw call data unchanged, reports a fixed name from
 * Strings, and sends visitors to VisitAssemblyLoad.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class AssemblyLoadCallInfo : CallInfo
{
    public AssemblyLoadCallInfo(long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.AssemblyLoad;

    public override long CallData { get; }

    public override string Name => Strings.LoadingAssembly;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitAssemblyLoad(this);
    }
}
