using WelvoTec.Shared;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using OxyPlot;
using OxyPlot.Series;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Provides internal extension methods for OxyPlot elements and series.
/// </summary>
internal static class TimelineSeriesExtensions {
	/// <summary>
	/// Inserts a series into the collection, maintaining the order based on visualization and series comparison.
	/// </summary>
	/// <param name="collection">The collection to insert the series into.</param>
	/// <param name="series">The series to insert.</param>
	/// <exception cref="ArgumentNullException">Thrown when <paramref name="collection"/> or <paramref name="series"/> is <see langword="null"/>.</exception>
	public static void InsertOrdered(this ElementCollection<Series> collection, Series series) {
		ArgumentNullException.ThrowIfNull(collection);
		ArgumentNullException.ThrowIfNull(series);

		// Inserts before the first series that sorts after the new one, so equal keys keep the
		// order they were added in; if none sorts after it, the series goes at the end.
		int index = collection.IndexOf(current => CompareSeries(series, current) < 0);
		if (index >= 0) {
			collection.Insert(index, series);
		} else {
			collection.Add(series);
		}
	}

	/// <summary>
	/// Compares two series based on their visualization index and title.
	/// </summary>
	/// <param name="a">The first series to compare.</param>
	/// <param name="b">The second series to compare.</param>
	/// <returns>
	/// A signed integer that indicates the relative order of the series being compared.
	/// Less than zero if <paramref name="a"/> comes before <paramref name="b"/>;
	/// zero if they are equal; greater than zero if <paramref name="a"/> comes after <paramref name="b"/>.
	/// </returns>
	private static int CompareSeries(Series a, Series b) {
		// Every series in the collection must have an ITimelineItem Tag, or the cast fails.
		var visualizationA = (ITimelineItem)a.Tag!;
		var visualizationB = (ITimelineItem)b.Tag!;

		// compare by visualization index first
		int result = visualizationA.Index.CompareTo(visualizationB.Index);
		if (result != 0) {
			return result;
		}

		// if same visualization, compare series titles
		return a.Title.CompareTo(b.Title);
	}
}
