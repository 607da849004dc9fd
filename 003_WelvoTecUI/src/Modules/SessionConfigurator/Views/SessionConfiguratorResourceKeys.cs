/*
 * Defines WPF component resource keys for the icons of each session type and for the IIS tree
 * groups and items, so XAML can look up those resources by key. Each key is built once, when the
 * type initializes, by CreateResourceKey, which takes the declaring property's name as the key id.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.SessionConfigurator.Views;

internal static class SessionConfiguratorResourceKeys
{
    public static ResourceKey ExecutableSessionLargeIcon { get; } = CreateResourceKey();
    public static ResourceKey AttachToProcessSessionLargeIcon { get; } = CreateResourceKey();
    public static ResourceKey IISExpressSessionLargeIcon { get; } = CreateResourceKey();
    public static ResourceKey IISSessionLargeIcon { get; } = CreateResourceKey();
    public static ResourceKey AspNetCoreSessionLargeIcon { get; } = CreateResourceKey();
    public static ResourceKey ServiceSessionLargeIcon { get; } = CreateResourceKey();

    public static ResourceKey IISProfilableGroupCollapsedIcon { get; } = CreateResourceKey();
    public static ResourceKey IISProfilableGroupExpandedIcon { get; } = CreateResourceKey();
    public static ResourceKey IISSiteItemIcon { get; } = CreateResourceKey();
    public static ResourceKey IISApplicationItemIcon { get; } = CreateResourceKey();

    /// <summary>
    /// CallerMemberName fills id with the property name, e.g. "IISSiteItemIcon". Keys with the same
    /// owner type and id compare equal, so a resource declared with that type and id matches the
    /// key.
    /// </summary>
    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null) => new ComponentResourceKey(typeof(SessionConfiguratorResourceKeys), id);
}
