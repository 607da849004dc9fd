/*
 * Provides a shared numeric format: thousands separators and up to sixteen optional decimals.
 */
namespace WelvoTec.UI.Core.Common;

internal static class StringFormats
{
	public static string ShortDouble { get; } = "#,0." + new string('#', 16);
}
