/*
 * Describes an app-domain-shutdown node: it keeps the raw call data unchanged, reports a fixed
 * name from Strings, and sends visitors to VisitAppDomainShutdown.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class AppDomainShutdownCallInfo : CallInfo
{
    public AppDomainShutdownCallInfo( long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.AppDomainShutdown;

    public override long CallData { get; }

    public override string Name => Strings.AppDomainShutdown;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitAppDomainShutdown(this);
    }
}
