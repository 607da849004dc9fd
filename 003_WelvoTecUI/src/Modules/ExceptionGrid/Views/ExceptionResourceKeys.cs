/*
 * Supplies resource keys for exception icons. CallerMemberName passes each property's own name as
 * the key id, so every key pairs this type with that name.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.ExceptionGrid.Views;

static class ExceptionResourceKeys
{
    public static ResourceKey ExceptionIcon { get; } = CreateResourceKey();
    public static ResourceKey ViewExceptionContextsIcon { get; } = CreateResourceKey();

    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        ArgumentNullException.ThrowIfNull(id);
        return new ComponentResourceKey(typeof(ExceptionResourceKeys), id);
    }
}
