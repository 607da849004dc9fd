/*
 * Joins legend name parts with " » ", so A and B give "A » B".
 */
namespace WelvoTec.UI.Modules.Timeline.Implementations.Composition;

internal static class TimelineCompositionHelper
{
	public static string FormatLegendName(params string[] names)
	{
		ArgumentNullException.ThrowIfNull(names);

		return string.Join(" » ", names);
	}
}
