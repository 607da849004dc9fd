/*
 * Resolves a call kind plus its raw long payload into a CallInfo.
 */
namespace WelvoTec.Foundation.Data.Calls;

public interface ICallInfoProvider
{
    public CallInfo GetCallInfo(CallType callType, long callData);
}
