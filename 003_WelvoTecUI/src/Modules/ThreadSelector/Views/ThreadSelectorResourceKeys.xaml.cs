using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.ThreadSelector.Views;

/// <summary>
/// Provides resource keys.
/// </summary>
internal static class ThreadSelectorResourceKeys
{
    /// <summary>
    /// Creates a <see cref="ComponentResourceKey"/> instance.
    /// </summary>
    /// <param name="id">Resource identifier.</param>
    /// <returns>Component resource key.</returns>
    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        // CallerMemberName makes the id the property name, so each key is tied to its property
        // name and renaming one breaks the XAML lookup.
        return new ComponentResourceKey(typeof(ThreadSelectorResourceKeys), id);
    }

    /// <summary>
    /// Gets resource key for the all item icon.
    /// </summary>
    public static ResourceKey AllItemIcon { get; } = CreateResourceKey();

    /// <summary>
    /// Gets resource key for the process item icon.
    /// </summary>
    public static ResourceKey ProcessItemIcon { get; } = CreateResourceKey();

    /// <summary>
    /// Gets resource key for the thread item icon.
    /// </summary>
    public static ResourceKey ThreadItemIcon { get; } = CreateResourceKey();
}
