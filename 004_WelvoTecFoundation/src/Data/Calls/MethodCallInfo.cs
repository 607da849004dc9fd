/*
 * Describes a call to a profiled method. CallData is the method's Id, which CallInfoProvider
 * resolves through the cache, and Name is the method definition's plain name with no extra text.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Calls;

public class MethodCallInfo : CallInfo, IHasMethod
{
    public ProfiledMethod Method { get; }

    public MethodCallInfo( ProfiledMethod method)
    {
        Method = method ?? throw new ArgumentNullException(nameof(method));
    }

    public override CallType CallType => CallType.Method;

    public override long CallData => Method.Id;

    public override string Name => Method.MethodDefinition.Name;

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitMethod(this);
    }
}
