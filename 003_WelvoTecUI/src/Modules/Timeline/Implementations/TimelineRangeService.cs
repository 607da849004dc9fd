/*
 * Tracks the session-time extent of the timeline and the current zoom window. MaximumTime is the
 * session duration in seconds, or 1 when there is no database or the duration is not positive. It
 * is refreshed when the database, started state or pause state changes, and every second while a
 * session is started and not paused. Zoom bounds are stored as set but read back clamped to the
 * maximum, so a MaximumTime change also notifies both zoom properties.
 */
using System;
using WelvoTec.UI.Modules.Timeline.Interfaces;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Reactive.Disposables;
using WelvoTec.UI.Modules.Session.Interfaces;
using System.Reactive.Linq;
using WelvoTec.UI.Core.Helpers;
using System.Threading.Tasks;
using System.Threading;
using System.Reactive.Subjects;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.Timeline.Implementations
{
	internal class TimelineRangeService : ObservableObject, ITimelineRangeService
	{
		private const double DefaultMaximumTime = 1.0;
		private readonly ISessionDurationService sessionDurationService;
		/// <summary>
		/// Number of open PauseUpdates handles; updates pause while it is above zero, so nested
		/// pauses work.
		/// </summary>
		private readonly BehaviorSubject<int> pauseCount = new (0);
		private double maximumTime = DefaultMaximumTime;
		private double? zoomBeginTime;
		private double? zoomEndTime;

		public TimelineRangeService(ISessionService sessionService, ISessionDurationService sessionDurationService)
		{
			ArgumentNullException.ThrowIfNull(sessionService);

			this.sessionDurationService = sessionDurationService ?? throw new ArgumentNullException(nameof(sessionDurationService));

			var databaseChanged = sessionService
				.ObserveProperty(static s => s.Database)
				.DistinctUntilChanged();

			var isStarted = sessionService
				.ObserveProperty(static s => s.IsStarted)
				.DistinctUntilChanged();

			var isPaused = pauseCount
				.Select(static pauseCount => pauseCount > 0)
				.DistinctUntilChanged();

			databaseChanged
				.Do(database =>
				{
					// A new database clears any zoom before its duration is read.
					ZoomBeginTime = null;
					ZoomEndTime = null;
				})
				.CombineLatest(isStarted, isPaused, (database, isStarted, isPaused) => (Database: database, IsStarted: isStarted, IsPaused: isPaused))
				.Select(dependencies =>
				{
					if (!dependencies.IsStarted || dependencies.IsPaused)
						return Observable.Return(dependencies);

					// Ticks at once and then every second; Switch drops the previous timer when
					// any input changes.
					return Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(1), ObservableHelper.CreateCurrentContextScheduler())
						.Select(n => dependencies);
				})
				.Switch()
				.Where(dependencies => dependencies.IsPaused is false)
				.DoLatest(async (dependencies, cancellationToken) =>
				{
					await UpdateMaximumTimeAsync(dependencies.Database, cancellationToken);
				})
				.Subscribe();
		}

		private async Task UpdateMaximumTimeAsync(ISessionDatabase? database, CancellationToken cancellationToken = default)
		{
			double maximumTime = DefaultMaximumTime;

			if (database != null)
			{
				double duration = (await sessionDurationService.GetDurationAsync(database, cancellationToken)).TotalSeconds;

				cancellationToken.ThrowIfCancellationRequested();

				if (duration > 0)
					maximumTime = duration;
			}

			MaximumTime = maximumTime;
		}

		public double MaximumTime
		{
			get => maximumTime;
			private set
			{
				if (SetProperty(ref maximumTime, value))
				{
					OnPropertyChanged(nameof(ZoomBeginTime));
					OnPropertyChanged(nameof(ZoomEndTime));
				}
			}
		}

		public double? ZoomBeginTime
		{
			get => zoomBeginTime?.Constrain(0, MaximumTime);
			set
			{
				if (SetProperty(ref zoomBeginTime, value))
					OnPropertyChanged(nameof(ZoomEndTime));
			}
		}

		public double? ZoomEndTime
		{
			// The end is clamped between the clamped begin and the maximum; e.g. begin 4, end 2,
			// maximum 10 reads as 4.
			get => zoomEndTime?.Constrain(ZoomBeginTime ?? 0d, MaximumTime);
			set => SetProperty(ref zoomEndTime, value);
		}

		public IDisposable PauseUpdates()
		{
			pauseCount.OnNext(pauseCount.Value + 1);
			return new DisposeAction(() => pauseCount.OnNext(pauseCount.Value - 1));
		}
	}
}
