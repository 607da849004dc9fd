/*
 * Supplies WPF component resource keys for call tree icons, each keyed by this type and its own
 * name.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelvoTec.UI.Modules.CallTree.Views;

internal static class CallTreeResourceKeys
{
	/// <summary>
	/// CallerMemberName fills id with the calling property's name, so ExpandExpensiveCallsIcon gets
	/// the id "ExpandExpensiveCallsIcon".
	/// </summary>
	private static ResourceKey CreateResourceKey([CallerMemberName] string? id = null)
	{
		return new ComponentResourceKey(typeof(CallTreeResourceKeys), id);
	}

	public static ResourceKey ExpandExpensiveCallsIcon { get; } = CreateResourceKey();

	public static ResourceKey ViewSubtreeMethodsIcon { get; } = CreateResourceKey();

	public static ResourceKey ToggleStackHighlightingIcon { get; } = CreateResourceKey();
}
