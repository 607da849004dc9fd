/*
 * Describes an exception-filter node tied to a profiled method: CallData is the method's Id, so
 * CallInfoProvider can look it up again in the cache, and Name formats the method's name into the
 * filter text.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data.Calls;

public class ExceptionFilterCallInfo : CallInfo, IHasMethod
{
    public ProfiledMethod Method { get; }

    public ExceptionFilterCallInfo( ProfiledMethod method)
    {
        Method = method ?? throw new ArgumentNullException(nameof(method));
    }

    public override CallType CallType => CallType.ExceptionFilter;

    public override long CallData => Method.Id;

    public override string Name => string.Format(Strings.ExceptionFilterWithMethod, Method.MethodDefinition.Name);

    public override void Accept(ICallInfoVisitor visitor)
    {
        ArgumentNullException.ThrowIfNull(visitor);
        visitor.VisitExceptionFilter(this);
    }
}
