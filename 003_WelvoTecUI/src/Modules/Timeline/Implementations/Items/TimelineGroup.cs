/*
 * Groups other timeline items. Its child collection makes this group the parent of each inserted
 * child and attaches that child to the group's context. The checked state is validated through a
 * tree selection manager built over the group and its children. The expanded state is read from
 * persisted group settings and written back to them.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using WelvoTec.UI.Modules.Timeline.Views;
using System.Security.Cryptography;
using System.Windows;
using AssetResourceKeys = ActiproSoftware.Windows.Themes.AssetResourceKeys;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents a timeline item that can contain other items.
/// 
/// This item supports check states based on its children.
/// </summary>
/// <param name="key">The category key.</param>
/// <param name="name">The display name of the group.</param>
internal class TimelineGroup : TimelineItem {
	private readonly ITimelineGroupSettings settings;
	private readonly RecursiveTreeSelectionManager<ITimelineItem>? isCheckedSynchronizer;
	private bool? isChecked;
	private bool isExpanded;

	public TimelineGroup(string key, string name, ITimelineGroupSettings settings)
		: base(key, name) {
		this.settings = settings ?? throw new ArgumentNullException(nameof(settings));

		TimelineItemCollection items = new(this);
		Items = items;

		isExpanded = settings.IsExpanded;
		// The manager receives this group, its children and a selector that reads each child's
		// IsChecked.
		isCheckedSynchronizer = new RecursiveTreeSelectionManager<ITimelineItem>(this, items, i => i.IsChecked);
	}

	public override IList<ITimelineItem> Items { get; }

	public override bool? IsChecked {
		get => isChecked;
		set {
			isCheckedSynchronizer?.ValidateSelectionProperty(value);
			SetProperty(ref isChecked, value);
		}
	}

	public override bool IsExpanded {
		get => isExpanded;
		// This SetProperty overload runs the callback only when the value differs. The field is
		// updated first, so OnIsExpandedChanged persists the new value and refreshes Icon.
		set => SetProperty(IsExpanded, value, newValue => {
			isExpanded = newValue;
			OnIsExpandedChanged();
		});
	}

	protected virtual void OnIsExpandedChanged() {
		OnPropertyChanged(nameof(Icon));

		settings.IsExpanded = IsExpanded;
	}

	public override ResourceKey Icon => IsExpanded ? TimelineResourceKeys.ExpandedGroupIcon : TimelineResourceKeys.CollapsedGroupIcon;
}
