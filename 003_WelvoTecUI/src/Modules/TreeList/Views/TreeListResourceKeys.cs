/*
 * Creates component resource keys owned by this class, each identified by the name of the property
 * that requests it.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.TreeList.Views;

static class TreeListResourceKeys
{
    private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
    {
        return new ComponentResourceKey(typeof(TreeListResourceKeys), id);
    }
    public static ResourceKey CollapseMultipleIcon { get; } = CreateResourceKey();
}
