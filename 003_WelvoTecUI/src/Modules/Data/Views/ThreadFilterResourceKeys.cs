/*
 * Supplies WPF resource keys for the thread filter icons.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.Data.Views;

[SuppressMessage("SonarQube", "S3604: Member initializer values should not be redundant", Justification = "False positive")]
internal static class ThreadFilterResourceKeys
{
    /// <summary>
    /// The initializers look identical, but CallerMemberName passes each property's own name as the
    /// id. For example, this key becomes ComponentResourceKey(typeof(ThreadFilterResourceKeys),
    /// "AllThreadFilterIcon"), so each key is distinct.
    /// </summary>
    public static ResourceKey AllThreadFilterIcon { get; } = CreateResourceKey();

    public static ResourceKey ProcessThreadFilterIcon { get; } = CreateResourceKey();

    public static ResourceKey SingleThreadFilterIcon { get; } = CreateResourceKey();

    public static ResourceKey MultipleThreadFilterIcon { get; } = CreateResourceKey();

    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        return new ComponentResourceKey(typeof(ThreadFilterResourceKeys), id);
    }
}
