/*
 * Builds WPF component resource keys for call context resources, each named after the property
 * that creates it through CallerMemberName.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.CallContext.Views;

internal static class CallContextResourceKeys
{
    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        return new ComponentResourceKey(typeof(CallContextResourceKeys), id);
    }

    public static ResourceKey ShowInCallTreeIcon { get; } = CreateResourceKey();
}
