using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using WelvoTec.UI.Modules.Timeline.Views;
using System.Windows;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents a data visualization / information presented in the timeline.
/// </summary>
/// <param name="key">The key of the item.</param>
/// <param name="name">The name of the item.</param>
/// <param name="settings">The settings of the item.</param>
internal abstract partial class TimelineVisualization : TimelineItem {
	private readonly ITimelineVisualizationSettings settings;
	private bool isAttached;
	private bool isRenderingStarted;
	private bool? isChecked;

	protected TimelineVisualization(string key, string name, ITimelineVisualizationSettings settings)
		: base(key, name) {
		this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
		// The checked state is restored from the settings; a visualization is never in the
		// indeterminate state.
		isChecked = settings.IsChecked;
	}

	#region TimelineItem

	// a visualization is mostly a leaf item
	public override ResourceKey Icon => TimelineResourceKeys.VisualizationIcon;


	// a leaf item does not have children
	public override IList<ITimelineItem> Items => Array.Empty<ITimelineItem>();

	[ObservableProperty]
	public partial bool IsRendered { get; private set; }

	/// <summary>
	/// The flag isRenderingStarted makes start and stop run only when IsRendered really changes, so
	/// each is paired once.
	/// </summary>
	protected virtual void OnIsRenderedChanged() {
		if (IsRendered == isRenderingStarted) {
			return;
		}

		if (IsRendered) {
			StartRendering();
		} else {
			StopRendering();
		}

		// Only updated after Start/Stop succeed; if they throw, the next change tries again.
		isRenderingStarted = IsRendered;
	}

	partial void OnIsRenderedChanged(bool value) {
		OnIsRenderedChanged();
	}

	// implemented by data visualization itself
	// non-data visualizations (e.g. EmptyVisualization) don't do anything
	protected virtual void StartRendering() {
	}

	protected virtual void StopRendering() {
	}

	/// <summary>
	/// Method can be overridden to implement additional logic to determine if the visualization should be rendered.
	/// 
	/// Visualizations are usually rendered if IsChecked is <see langword="true"/> (see <see cref="TimelineItem.IsChecked"/>)
	/// </summary>
	protected virtual bool EvaluateIsRendered() {
		// a rendered item always needs to be checked
		return IsChecked.GetValueOrDefault();
	}

	protected void UpdateIsRendered() {
		// Rendering needs both an attached context and a checked state.
		IsRendered = isAttached && EvaluateIsRendered();
	}

	protected override void OnAttached() {
		base.OnAttached();

		// The flag is set before UpdateIsRendered, because StartRendering needs the context that
		// Attach has already set.
		isAttached = true;
		UpdateIsRendered();
	}

	protected override void OnDetaching() {
		// Stops rendering before the base class and Detach clear the context.
		isAttached = false;
		UpdateIsRendered();

		base.OnDetaching();
	}

	public override bool? IsChecked {
		get => isChecked;
		set {
			// Only true or false are accepted; null would make the state indeterminate.
			if (value == null) {
				throw new ArgumentNullException(nameof(value));
			}

			SetProperty(isChecked, value, newValue => {
				isChecked = newValue;
				OnIsCheckedChanged();
			});
		}
	}

	protected virtual void OnIsCheckedChanged() {
		if (IsChecked.HasValue) {
			// persist changes
			settings.IsChecked = IsChecked.Value;
		}

		UpdateIsRendered();
	}

	// visualizations are always shown as collapsed
	public override bool IsExpanded {
		// A leaf has no children to show, so only false is accepted.
		get => false;
		set {
			if (value) {
				throw new ArgumentException("Item cannot be expanded.", nameof(IsExpanded));
			}
		}
	}
	#endregion
}
