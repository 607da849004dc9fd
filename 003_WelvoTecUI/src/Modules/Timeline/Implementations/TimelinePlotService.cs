/*
 * Holds the overview and main plots as one fixed list and keeps both themed: it subscribes to the
 * theme service's Theme property and forwards each value to every plot's ApplyTheme.
 */
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Disposables;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal class TimelinePlotService : ITimelinePlotService
	{
		private readonly CompositeDisposable disposables = new ();

		public TimelinePlotService(IOverviewPlot overviewPlot, IMainPlot mainPlot, ITimelineThemeService themeService)
		{
			ArgumentNullException.ThrowIfNull(themeService);

			OverviewPlot = overviewPlot ?? throw new ArgumentNullException(nameof(overviewPlot));
			MainPlot = mainPlot ?? throw new ArgumentNullException(nameof(mainPlot));
			Plots = new ITimelinePlot[] { OverviewPlot, MainPlot }.ToImmutableArray();

			// Plots must be assigned before this subscription, since ApplyTheme walks that list.
			disposables.Add(themeService
				.ObserveProperty(static s => s.Theme)
				.Subscribe(ApplyTheme));
		}

		public IOverviewPlot OverviewPlot { get; }
		public IMainPlot MainPlot { get; }

		public IReadOnlyList<ITimelinePlot> Plots { get; }

		private void ApplyTheme(ITimelineTheme theme)
		{
			foreach (var plot in Plots)
				plot.ApplyTheme(theme);
		}
	}
}
