using System;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Timeline.Interfaces.Data;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
///   A visualization that displays a specific time type of data.
/// </summary>
internal partial class TimeTypeVisualization : LineVisualization
{
	/// <summary>
	///   An observable source for the currently selected time type in the timeline.
	/// </summary>
	private readonly IObservable<ProfilerTimeType> selectedTimeTypeSource;

	/// <summary>
	///   The current time type.
	/// </summary>
	private ProfilerTimeType? selectedTimeType;

	/// <summary>
	///   A subscription for changes in the selected time type.
	/// </summary>
	private IDisposable? subscription;

	/// <summary>
	///   Initializes a new instance of the <see cref="TimeTypeVisualization" /> class.
	/// </summary>
	/// <param name="key">The key of the visualization.</param>
	/// <param name="name">The display name of the visualization.</param>
	/// <param name="settings">The timeline visualization settings.</param>
	/// <param name="dataSource">The line data source.</param>
	/// <param name="visualizationTimeType">The time type which the visualization displays.</param>
	/// <param name="selectedTimeType">An observable source for the currently selected time type in the timeline.</param>
	public TimeTypeVisualization(string key, string name, ITimelineVisualizationSettings settings, ITimelineDataSource<ILineData> dataSource, ProfilerTimeType visualizationTimeType, IObservable<ProfilerTimeType> selectedTimeType)
		: base(key, name, settings, dataSource)
	{
		// Stored before the subscription exists, because OnAttached reads it as soon as the
		// selected time type first arrives.
		TimeType = visualizationTimeType;
		selectedTimeTypeSource = selectedTimeType ?? throw new ArgumentNullException(nameof(selectedTimeType));
	}

	/// <summary>
	///   Gets the time type which the visualization displays.
	/// </summary>
	public ProfilerTimeType TimeType { get; }

	/// <summary>
	///   Gets or sets a value indicating whether the visualization automatically selects this visualization as the preferred
	///   one.
	/// </summary>
	[ObservableProperty]
	public partial bool AutoSelect { get; set; }

	/// <summary>
	///   Evaluates whether the visualization should be rendered.
	/// </summary>
	/// <returns><see langword="true" /> if the visualization should be rendered; otherwise, <see langword="false" />.</returns>
	protected override bool EvaluateIsRendered()
	{
		// An explicit pick by the base class always wins; otherwise the line is shown only while
		// AutoSelect is on and the timeline's selected time type equals this one. Before the first
		// selection arrives, selectedTimeType is null and never matches.
		if (!base.EvaluateIsRendered())
			return AutoSelect && TimeType == selectedTimeType;

		return true;
	}

	/// <summary>
	///   Invoked after the visualization is attached to a timeline.
	/// </summary>
	protected override void OnAttached()
	{
		base.OnAttached();

		// Subscribe to changes in the selected time type
		subscription = selectedTimeTypeSource.Subscribe(timeType =>
		{
			// The field is written before UpdateIsRendered so that EvaluateIsRendered sees the new
			// selection.
			selectedTimeType = timeType;
			UpdateIsRendered();
		});
	}

	/// <summary>
	///   Invoked after the visualization is detached from a timeline.
	/// </summary>
	protected override void OnDetaching()
	{
		// Disposing stops further selection updates after detaching. Setting the field to null
		// makes a second detach harmless and lets a later attach subscribe again.
		subscription?.Dispose();
		subscription = null;

		base.OnDetaching();
	}

	/// <summary>
	///   Invoked after the value of <see cref="AutoSelect" /> has changed.
	/// </summary>
	/// <param name="value">The new value.</param>
	partial void OnAutoSelectChanged(bool value)
	{
		// Turning AutoSelect on or off can change visibility without a new selection, so the
		// rendered state is re-evaluated here.
		UpdateIsRendered();
	}
}
