/*
 * Supplies resource keys for type icons. Class, Struct, Enum and Interface each hold four
 * access-level keys owned by TypeResourceKeys, and the flat properties expose them one by one.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.CallGrid.Views;

internal static class TypeResourceKeys
{
    /// <summary>
    /// CallerMemberName makes each group id its property name, so Class yields "ClassPrivateIcon"
    /// through "ClassPublicIcon".
    /// </summary>
    public static AccessResourceKeys Class { get; } = CreateTypeResourceKeys();
    public static AccessResourceKeys Struct { get; } = CreateTypeResourceKeys();
    public static AccessResourceKeys Enum { get; } = CreateTypeResourceKeys();
    public static AccessResourceKeys Interface { get; } = CreateTypeResourceKeys();

    /// <summary>
    /// These aliases depend on textual static initialization order. Placed above the group
    /// properties, they would read null and break type initialization.
    /// </summary>
    public static ResourceKey PrivateClassIcon { get; } = Class.PrivateIcon;
    public static ResourceKey ProtectedClassIcon { get; } = Class.ProtectedIcon;
    public static ResourceKey InternalClassIcon { get; } = Class.InternalIcon;
    public static ResourceKey PublicClassIcon { get; } = Class.PublicIcon;
    public static ResourceKey PrivateStructIcon { get; } = Struct.PrivateIcon;
    public static ResourceKey ProtectedStructIcon { get; } = Struct.ProtectedIcon;
    public static ResourceKey InternalStructIcon { get; } = Struct.InternalIcon;
    public static ResourceKey PublicStructIcon { get; } = Struct.PublicIcon;
    public static ResourceKey PrivateEnumIcon { get; } = Enum.PrivateIcon;
    public static ResourceKey ProtectedEnumIcon { get; } = Enum.ProtectedIcon;
    public static ResourceKey InternalEnumIcon { get; } = Enum.InternalIcon;
    public static ResourceKey PublicEnumIcon { get; } = Enum.PublicIcon;
    public static ResourceKey PrivateInterfaceIcon { get; } = Interface.PrivateIcon;
    public static ResourceKey ProtectedInterfaceIcon { get; } = Interface.ProtectedIcon;
    public static ResourceKey InternalInterfaceIcon { get; } = Interface.InternalIcon;
    public static ResourceKey PublicInterfaceIcon { get; } = Interface.PublicIcon;

    /// <summary>
    /// When the argument is omitted, the compiler supplies the property name, so only an explicit
    /// null reaches the throw.
    /// </summary>
    private static AccessResourceKeys CreateTypeResourceKeys([CallerMemberName] string? id = null)
    {
        ArgumentNullException.ThrowIfNull(id);
        return new(typeof(TypeResourceKeys), id);
    }
}
