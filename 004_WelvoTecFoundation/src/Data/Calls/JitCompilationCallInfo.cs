/*
 * Describes a JIT-compilation node: it keeps the raw call data unchanged, reports a fixed name
 * from Strings, and sends visitors to VisitJitCompilation.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class JitCompilationCallInfo : CallInfo
{
    public JitCompilationCallInfo(long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.JitCompilation;

    public override long CallData { get; }

    public override string Name => Strings.JitCompilation;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitJitCompilation(this);
    }
}
