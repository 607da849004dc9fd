/*
 * Persists whether a group is expanded as a user-scoped setting stored under the property's name,
 * collapsed by default.
 */
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.Timeline.Interfaces.Items;
using System.Configuration;

namespace WelvoTec.UI.Modules.Timeline.Implementations.Items;

/// <summary>
/// Represents the settings of a <see cref="TimelineGroup"/>.
/// </summary>
internal class TimelineGroupSettings : ApplicationSettings, ITimelineGroupSettings {
	[UserScopedSetting, DefaultSettingValue("False")]
	public bool IsExpanded {
		get => (bool)this[nameof(IsExpanded)];
		set => this[nameof(IsExpanded)] = value;
	}
}
