using System.ComponentModel;

namespace WelvoTec.UI.Core.Collections;

/// <summary>
/// Provides an observable collection that can be sealed when inserted into a SortDescriptionCollection.
/// </summary>
internal class BindableSortDescriptionCollection : BindableCollection<SortDescription>
{
	/// <summary>
	/// Seals each item before it is stored, so it behaves the same as items held by a
	/// SortDescriptionCollection.
	/// </summary>
	protected override void InsertItem(int index, SortDescription item)
	{
		Seal(item);
		base.InsertItem(index, item);
	}

	protected override void SetItem(int index, SortDescription item)
	{
		Seal(item);
		base.SetItem(index, item);
	}

	/// <summary>
	/// Adding a SortDescription to a SortDescriptionCollection seals it. The temporary collection
	/// is then discarded.
	/// </summary>
	private static void Seal(SortDescription item)
	{
		var placeholder = new SortDescriptionCollection();
		placeholder.Add(item); // Now the item is sealed and cannot be reused
	}
}
