/*
 * Builds the four access-level icon keys for one member or type kind, each a ComponentResourceKey
 * owned by the given type.
 */
using System.Windows;

namespace WelvoTec.UI.Modules.CallGrid.Views;

internal class AccessResourceKeys
{
    public AccessResourceKeys(Type ownerType, string resourceIdPrefix)
    {
        ArgumentNullException.ThrowIfNull(ownerType);
        ArgumentNullException.ThrowIfNull(resourceIdPrefix);

        PrivateIcon = CreateKey(ownerType, resourceIdPrefix, "PrivateIcon");
        ProtectedIcon = CreateKey(ownerType, resourceIdPrefix, "ProtectedIcon");
        InternalIcon = CreateKey(ownerType, resourceIdPrefix, "InternalIcon");
        PublicIcon = CreateKey(ownerType, resourceIdPrefix, "PublicIcon");
    }

    public ResourceKey PrivateIcon { get; }
    public ResourceKey ProtectedIcon { get; }
    public ResourceKey InternalIcon { get; }
    public ResourceKey PublicIcon { get; }

    private static ResourceKey CreateKey(Type ownerType, string resourceIdPrefix, string resourceId)
    {
        // The prefix and suffix are joined with no separator, so prefix "Method" gives
        // "MethodPrivateIcon". A XAML resource matches only when both owner type and id are equal.
        return new ComponentResourceKey(ownerType, resourceIdPrefix + resourceId);
    }
}
