/*
 * Base for call-node descriptions; CallKey pairs CallType with CallData, giving each node a
 * value-equal identity.
 */
namespace WelvoTec.Foundation.Data.Calls;

public abstract class CallInfo
{
    public abstract CallType CallType { get; }
    public abstract long CallData { get; }
    public abstract string Name { get; }

    public abstract void Accept(ICallInfoVisitor visitor);

    public CallKey CallKey => new CallKey(CallType, CallData);
}
