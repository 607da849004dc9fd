/*
 * Persists whether a visualization is checked as a user-scoped setting, unchecked by default,
 * stored under the property's name.
 */
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using System.Configuration;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents the settings of a <see cref="TimelineVisualization"/>.
/// </summary>
internal class TimelineVisualizationSettings : ApplicationSettings, ITimelineVisualizationSettings {
	[UserScopedSetting, DefaultSettingValue("False")]
	public bool IsChecked {
		get => (bool)this[nameof(IsChecked)];
		set => this[nameof(IsChecked)] = value;
	}
}
