/*
 * Describes a module-load node: it keeps the raw call data unchanged, reports a fixed name from
 * Strings, and sends visitors to VisitModuleLoad.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class ModuleLoadCallInfo : CallInfo
{
    public ModuleLoadCallInfo(long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.ModuleLoad;

    public override long CallData { get; }

    public override string Name => Strings.LoadingModule;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitModuleLoad(this);
    }
}
