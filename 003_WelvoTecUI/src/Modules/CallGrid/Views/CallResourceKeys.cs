/*
 * Supplies the component resource keys for call grid icons, taking each id from the declaring
 * property's name through CallerMemberName. For example, BlockingIcon gets id "BlockingIcon" under
 * owner CallResourceKeys. Method, Property and Event each hold a group of four access-level keys.
 * The flat properties below expose those group members under single names.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.CallGrid.Views;

internal static class CallResourceKeys
{
    public static ResourceKey BlockingIcon { get; } = CreateResourceKey();
    public static ResourceKey JitCompilationIcon { get; } = CreateResourceKey();
    public static ResourceKey AppDomainIcon { get; } = CreateResourceKey();
    public static ResourceKey AssemblyIcon { get; } = CreateResourceKey();
    public static ResourceKey ModuleIcon { get; } = CreateResourceKey();
    public static ResourceKey ExceptionFilterIcon { get; } = CreateResourceKey();
    public static ResourceKey ExceptionIcon { get; } = CreateResourceKey();
    public static ResourceKey StaticIcon { get; } = CreateResourceKey();
    public static ResourceKey HotIcon { get; } = CreateResourceKey();

    /// <summary>
    /// Each group id is its property name, so Method yields ids such as "MethodPublicIcon".
    /// </summary>
    public static AccessResourceKeys Method { get; } = CreateMemberResourceKeys();
    public static AccessResourceKeys Property { get; } = CreateMemberResourceKeys();
    public static AccessResourceKeys Event { get; } = CreateMemberResourceKeys();

    public static ResourceKey ViewCallContextsIcon { get; } = CreateResourceKey();
    public static ResourceKey ViewExceptionsIcon { get; } = CreateResourceKey();

    /// <summary>
    /// Static initializers run in textual order, so these aliases must stay below Method, Property
    /// and Event. Moved above them, they would read a null group and type initialization would
    /// fail.
    /// </summary>
    public static ResourceKey PrivateMethodIcon { get; } = Method.PrivateIcon;
    public static ResourceKey ProtectedMethodIcon { get; } = Method.ProtectedIcon;
    public static ResourceKey InternalMethodIcon { get; } = Method.InternalIcon;
    public static ResourceKey PublicMethodIcon { get; } = Method.PublicIcon;
    public static ResourceKey PrivatePropertyIcon { get; } = Property.PrivateIcon;
    public static ResourceKey ProtectedPropertyIcon { get; } = Property.ProtectedIcon;
    public static ResourceKey InternalPropertyIcon { get; } = Property.InternalIcon;
    public static ResourceKey PublicPropertyIcon { get; } = Property.PublicIcon;

    public static ResourceKey PrivateEventIcon { get; } = Event.PrivateIcon;
    public static ResourceKey ProtectedEventIcon { get; } = Event.ProtectedIcon;
    public static ResourceKey InternalEventIcon { get; } = Event.InternalIcon;
    public static ResourceKey PublicEventIcon { get; } = Event.PublicIcon;

    /// <summary>
    /// Called with no argument, the compiler passes the calling property's name, so the null check
    /// only trips when a caller passes null explicitly.
    /// </summary>
    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        ArgumentNullException.ThrowIfNull(id);

        return new ComponentResourceKey(typeof(CallResourceKeys), id);
    }

    private static AccessResourceKeys CreateMemberResourceKeys([CallerMemberName] string? id = null)
    {
        ArgumentNullException.ThrowIfNull(id);
        return new(typeof(CallResourceKeys), id);
    }
}
