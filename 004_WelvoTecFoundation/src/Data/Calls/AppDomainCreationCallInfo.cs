/*
 * Describes an app-domain-creation node: it keeps the raw call data unchanged, reports a fixed
 * name from Strings, and sends visitors to VisitAppDomainCreation.
 */
namespace WelvoTec.Foundation.Data.Calls;

public class AppDomainCreationCallInfo : CallInfo
{
    public AppDomainCreationCallInfo( long callData)
    {
        CallData = callData;
    }

    public override CallType CallType => CallType.AppDomainCreation;

    public override long CallData { get; }

    public override string Name => Strings.AppDomainCreation;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitAppDomainCreation(this);
    }
}
