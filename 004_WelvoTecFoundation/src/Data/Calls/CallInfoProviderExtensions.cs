/*
 * Convenience overloads that unpack a CallTreeNodeRow or a CallKey into its type and data and
 * forward them to ICallInfoProvider.GetCallInfo.
 */
using WelvoTec.Foundation.Data.Entities;

namespace WelvoTec.Foundation.Data.Calls;

public static class CallInfoProviderExtensions
{
    public static CallInfo GetCallInfo(this ICallInfoProvider provider, CallTreeNodeRow node)
    {
        ArgumentNullException.ThrowIfNull(provider);
        ArgumentNullException.ThrowIfNull(node);

        return provider.GetCallInfo(node.CallType, node.CallData);
    }

    /// <summary>
    /// CallKey is a struct, so only the provider needs a null check.
    /// </summary>
    public static CallInfo GetCallInfo(this ICallInfoProvider provider, CallKey callKey)
    {
        ArgumentNullException.ThrowIfNull(provider);

        return provider.GetCallInfo(callKey.CallType, callKey.CallData);
    }
}
