/*
 * Supplies the WPF resource key for the Show in Call Tree icon used by the exception-context menu.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.ExceptionContext.Views;

[SuppressMessage("SonarQube", "S3604: Member initializer values should not be redundant", Justification = "False positive")]
internal static class ExceptionContextResourceKeys
{
    /// <summary>
    /// CallerMemberName makes the key id "ShowInCallTreeIcon", scoped to this type.
    /// </summary>
    public static ResourceKey ShowInCallTreeIcon { get; } = CreateResourceKey();

    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        return new ComponentResourceKey(typeof(ExceptionContextResourceKeys), id);
    }
}
