using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents a collection of <see cref="TimelineItem"/>s.
/// </summary>
/// <param name="parentItem">The owner of the collection.</param>
internal class TimelineItemCollection(ITimelineItem parentItem) : ItemPropertyChangedCollection<ITimelineItem> {

	public ITimelineItem ParentItem { get; } = parentItem ?? throw new ArgumentNullException(nameof(parentItem));

	/// <summary>
	/// The parent is set before indices are renumbered, so the new item is counted from the root.
	/// </summary>
	protected override void OnInserted(int index, ITimelineItem item) {
		item.Parent = ParentItem;
		UpdateItemIndices();

		// An item added to an attached parent joins that context at once.
		if (ParentItem.Context != null) {
			item.Attach(ParentItem.Context);
		}

		base.OnInserted(index, item);
	}

	protected override void OnRemoving(int index, ITimelineItem item) {
		// Detaches before clearing Parent, so detach logic still sees the item's place in the
		// tree.
		base.OnRemoving(index, item);

		if (item.Context != null) {
			item.Detach();
		}

		item.Parent = null;
		UpdateItemIndices();
	}

	/// <summary>
	/// Returns the top-level item.
	/// 
	/// This might not be the immediate parent.
	/// </summary>
	private ITimelineItem GetRootItem() {
		ITimelineItem root = ParentItem;
		while (root.Parent != null) {
			root = root.Parent;
		}
		return root;
	}

	private void UpdateItemIndices() {
		UpdateItemIndices(GetRootItem());
	}

	private void UpdateItemIndices(ITimelineItem item) {
		int index = 0;
		UpdateItemIndices(item, ref index);
	}

	/// <summary>
	/// Numbers the tree depth-first from 0. A child without a parent gets its own run that starts
	/// again at 0.
	/// </summary>
	private void UpdateItemIndices(ITimelineItem item, ref int index) {
		// we count from zero, because sorting is currently not required
		item.Index = index++;

		foreach (ITimelineItem childItem in item.Items) {
			// root items: visualization has own index, but group contains items
			if (childItem.Parent == null) {
				UpdateItemIndices(childItem);
			} else {
				UpdateItemIndices(childItem, ref index);
			}
		}
	}

}
