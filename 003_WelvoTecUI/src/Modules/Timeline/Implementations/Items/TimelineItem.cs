/*
 * Base for timeline groups and visualizations that holds key, name and description and passes an
 * attached context down the item tree. Attach sets Context, attaches each child and then calls
 * OnAttached, so overrides see children already attached. Detach calls OnDetaching while Context
 * is still set, then detaches the children and clears Context. The generated change hooks for
 * Context, Index and Parent forward to parameterless virtuals that subclasses override.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Base class for all timeline items, including visualizations and groups of items.
/// </summary>
/// <param name="key">The key of the item.</param>
/// <param name="name">The name of the item.</param>
internal abstract partial class TimelineItem : ObservableObject, ITimelineItem {
	private string name;
	private string? description;

	protected TimelineItem(string key, string name) {
		// A null key or name throws, while Description may stay null.
		Key = key ?? throw new ArgumentNullException(nameof(key));
		this.name = name ?? throw new ArgumentNullException(nameof(name));
	}

	#region ITimelineItem

	public string Key { get; }

	public string Name {
		get => name;
		set => SetProperty(ref name, value);
	}

	public string? Description {
		get => description;
		set => SetProperty(ref description, value);
	}

	public abstract System.Windows.ResourceKey Icon { get; }

	public abstract IList<ITimelineItem> Items { get; }

	public void Attach(ITimelineItemContext context) {
		ArgumentNullException.ThrowIfNull(context);

		// Attaching twice throws, so callers such as TimelineItemCollection check Context first.
		if (Context != null) {
			throw new InvalidOperationException("Item is already attached to a context.");
		}

		Context = context;

		foreach (var item in Items) {
			item.Attach(context);
		}

		OnAttached();
	}

	public void Detach() {
		if (Context == null) {
			throw new InvalidOperationException("Item is not attached to a context.");
		}

		// This runs before the children are detached and before Context is cleared, so an override
		// can still read Context.Plots.
		OnDetaching();

		foreach (var item in Items) {
			item.Detach();
		}

		Context = null;
	}

	protected virtual void OnAttached() {
	}

	protected virtual void OnDetaching() {
	}

	[ObservableProperty]
	public partial ITimelineItemContext? Context { get; private set; }

	protected virtual void OnContextChanged() {
	}

	partial void OnContextChanged(ITimelineItemContext? value) {
		OnContextChanged();
	}

	[ObservableProperty]
	public partial int Index { get; set; }

	protected virtual void OnIndexChanged() {
	}

	partial void OnIndexChanged(int value) {
		OnIndexChanged();
	}

	[ObservableProperty]
	public partial ITimelineItem? Parent { get; set; }

	protected virtual void OnParentChanged() {
	}

	partial void OnParentChanged(ITimelineItem? value) {
		OnParentChanged();
	}

	public abstract bool? IsChecked { get; set; }

	public abstract bool IsExpanded { get; set; }

	#endregion

}
