using System.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Comparers;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

/// <summary>
/// Implements an <see cref="ICallGridItemComparerFactory" />.
/// </summary>
internal class CallGridItemComparerFactory
	: ICallGridItemComparerFactory
{
	/// <summary>
	/// Determines whether a property name is a time property.
	/// </summary>
	/// <param name="propertyName">
	/// Indicates the <see cref="SortDescription.PropertyName"/> to check.
	/// </param>
	/// <returns>
	/// <c>true</c> if the property name represents a time; otherwise, <c>false</c>.
	/// </returns>
	public bool IsTimeProperty(string propertyName)
	{
		// Only the two time columns depend on the chosen ProfilerTimeType; every other column
		// sorts the same regardless of it.
		ArgumentNullException.ThrowIfNull(propertyName);

		return propertyName == nameof(ICallGridItem.TimeWithChildren) ||
			propertyName == nameof(ICallGridItem.TimeWithoutChildren);
	}

	/// <summary>
	/// Creates an <see cref="IComparer{T}" /> from sort descriptions.
	/// </summary>
	/// <param name="sortDescriptions">
	/// Indicates the <see cref="SortDescription"/> instances that control how the comparer performs the comparison.
	/// </param>
	/// <param name="timeType">
	/// Indicates the <see cref="ProfilerTimeType"/> to use for time properties.
	/// </param>
	/// <returns>
	/// The <see cref="IComparer{T}"/> that was created.
	/// </returns>
	public IComparer<ITreeListItem> CreateComparer(IEnumerable<SortDescription> sortDescriptions, ProfilerTimeType timeType)
	{
		ArgumentNullException.ThrowIfNull(sortDescriptions);

		// Sort descriptions are applied in order, with later ones only breaking ties left by
		// earlier ones.
		return new MultiComparer<ITreeListItem>(
			sortDescriptions
				.Select(sortDescription => CreatePropertyComparer(sortDescription, timeType))
			);
	}

	/// <summary>
	/// Creates a comparer for a single property.
	/// </summary>
	private static IComparer<ITreeListItem> CreatePropertyComparer(SortDescription sortDescription, ProfilerTimeType timeType)
	{
		// Create the property comparer

		IComparer<ITreeListItem> comparer;

		// Rows that are not ICallGridItem select null for every column, so they compare as equal
		// to each other.
		switch (sortDescription.PropertyName)
		{
			case nameof(ICallGridItem.Name):
				// Name and Namespace sort ignoring case under the current culture, matching what
				// the user sees.
				comparer = CreateSelectComparer<string?>(i => i?.Name, StringComparer.CurrentCultureIgnoreCase);
				break;

			case nameof(ICallGridItem.Namespace):
				comparer = CreateSelectComparer<string?>(i => i?.Namespace, StringComparer.CurrentCultureIgnoreCase);
				break;

			case nameof(ICallGridItem.TimeWithoutChildren):
				// Times are compared in the unit chosen by timeType; a row without a time selects
				// null.
				comparer = CreateSelectComparer<PreciseTimeSpan?>(i => i?.TimeWithoutChildren?.GetTimeType(timeType));
				break;

			case nameof(ICallGridItem.TimeWithChildren):
				comparer = CreateSelectComparer<PreciseTimeSpan?>(i => i?.TimeWithChildren?.GetTimeType(timeType));
				break;

			case nameof(ICallGridItem.HitCount):
				comparer = CreateSelectComparer<double?>(i => i?.HitCount);
				break;

			default:
				// ExceptionThrowCount and other columns throw here, so any column offered for
				// sorting must have a case above.
				throw new ArgumentException($"Property '{sortDescription.PropertyName}' is not supported for sorting.", nameof(sortDescription));
		}

		// Handle descending

		if (sortDescription.Direction == ListSortDirection.Descending)
		{
			// Descending is done by inverting the ascending comparer, so null placement flips as
			// well.
			comparer = new InvertComparer<ITreeListItem>(
				comparer
				);
		}

		// Return comparer

		return comparer;
	}

	/// <summary>
	/// Creates a <see cref="SelectComparer{TSource, TValue}" />.
	/// </summary>
	private static SelectComparer<ITreeListItem, TValue> CreateSelectComparer<TValue>(Func<ICallGridItem?, TValue> selector, IComparer<TValue>? comparer = null)
	{
		// Passing a null comparer lets SelectComparer fall back to its default for TValue.
		return new SelectComparer<ITreeListItem, TValue>(
			item => selector(item as ICallGridItem),
			comparer
			);
	}
}
