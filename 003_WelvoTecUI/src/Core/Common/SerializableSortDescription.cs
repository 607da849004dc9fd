using System.ComponentModel;
using System.Configuration;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Has a parameterless constructor and settable properties so it can be XML-serialized in settings.
/// SortDescription itself does not fit that role.
/// </summary>
[SettingsSerializeAs(SettingsSerializeAs.Xml)]
public class SerializableSortDescription
{
	public SerializableSortDescription()
	{
		PropertyName = null;
	}

	public SerializableSortDescription(SortDescription sortDescription)
	{
		PropertyName = sortDescription.PropertyName;
		Direction = sortDescription.Direction;
	}

	/// <summary>
	/// Name of the property on which to sort.
	/// </summary>
	public string? PropertyName { get; set; }

	/// <summary>
	///  The direction of the sort - ascending or descending.
	/// </summary>
	public ListSortDirection Direction { get; set; }

	/// <summary>
	/// Converts this to a <see cref="SortDescription"/>.
	/// </summary>
	public SortDescription ToSortDescription()
	{
		// A null PropertyName produces a SortDescription with no property to sort on.
		return new SortDescription(PropertyName, Direction);
	}
}

internal static class SerializableSortDescriptionExtensions
{
	public static IEnumerable<SortDescription> ToSortDescriptions(this IEnumerable<SerializableSortDescription> source)
	{
		ArgumentNullException.ThrowIfNull(source);
		// Lazy projection: the conversion runs each time the result is enumerated.
		return source.Select(s => s.ToSortDescription());
	}

	public static IEnumerable<SerializableSortDescription> ToSerializableSortDescriptions(this IEnumerable<SortDescription> source)
	{
		ArgumentNullException.ThrowIfNull(source);
		return source.Select(s => new SerializableSortDescription(s));
	}
}
