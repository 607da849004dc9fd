/*
 * Builds a timeline theme from the application's chart brush resources and caches it. When a
 * theme-changed message arrives, it clears the cache and raises PropertyChanged for Theme, so the
 * next read rebuilds the theme. As an ObservableRecipient it receives messages only while IsActive
 * is true, which is reachable through the explicit interface property.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Theme.Messages;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using OxyPlot;
using OxyPlot.Wpf;
using System.Windows.Media;

using OxyColor = OxyPlot.OxyColor;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineThemeService : ObservableRecipient, ITimelineThemeService, IRecipient<ThemeChangedMessage> {
	private readonly IApplication application;
	private ITimelineTheme? theme;

	public TimelineThemeService(IMessenger messenger, IApplication application)
		: base(messenger) {
		this.application = application ?? throw new ArgumentNullException(nameof(application));
	}

	public ITimelineTheme Theme => theme ??= CreateTheme();

	public void Receive(ThemeChangedMessage message) {
		theme = null;
		OnPropertyChanged(nameof(Theme));
	}

	/// <summary>
	/// Each color is applied only when its resource resolves to a SolidColorBrush; otherwise the
	/// TimelineTheme default for that property stays.
	/// </summary>
	private ITimelineTheme CreateTheme() {
		TimelineTheme result = new();

		if (TryGetColorFromResource(ActiproSoftware.Windows.Themes.AssetResourceKeys.ChartBackgroundNormalBrushKey, out OxyColor globalForeColor)) {
			result.Background = globalForeColor;
		}

		// A single color from the major tick brush is used for the plot border, axis titles, axis
		// text and tick lines.
		if (TryGetColorFromResource(ActiproSoftware.Windows.Themes.AssetResourceKeys.ChartAxisTickMajorForegroundNormalBrushKey, out OxyColor globalBackColor)) {
			result.PlotAreaBorderColor = globalBackColor;
			result.AxisTitleColor = globalBackColor;
			result.AxisTextColor = globalBackColor;
			result.AxisTicklineColor = globalBackColor;
		}

		if (TryGetColorFromResource(ActiproSoftware.Windows.Themes.AssetResourceKeys.ChartAxisTickMinorForegroundNormalBrushKey, out OxyColor separatorColor)) {
			result.AxisMinorTicklineColor = separatorColor;
		}

		return result;
	}

	/// <summary>
	/// A missing resource or any other brush type, such as a gradient, yields false and
	/// OxyColors.Undefined.
	/// </summary>
	private bool TryGetColorFromResource(object resourceKey, out OxyColor color) {
		if (application.TryFindResource(resourceKey) is SolidColorBrush brush) {
			color = brush.Color.ToOxyColor();
			return true;
		}

		color = OxyColors.Undefined;
		return false;
	}

	// not exposed via public interface
	bool ITimelineThemeService.IsActive { get => IsActive; set => IsActive = value; }
}
