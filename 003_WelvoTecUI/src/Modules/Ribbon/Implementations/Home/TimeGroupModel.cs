/*
 * Drives the ribbon's time-display options. Each change of the session database refreshes the
 * time-format command, then asynchronously asks the database whether blocking time is available.
 * The answer is stored in IsBlockingTimeAvailable, and each change to it re-evaluates the
 * time-type command. When the answer is false, DisplayTimeType is forced to Total.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using WelvoTec.UI.Modules.Session.Interfaces;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Ribbon.Implementations.Home
{
	/// <inheritdoc cref="ITimeGroupModel"/>
	internal partial class TimeGroupModel : ViewModel, ITimeGroupModel
	{
		private readonly ISessionService sessionService;

		private readonly IGlobalSettings globalSettings;

		public TimeGroupModel(ISessionService sessionService, IGlobalSettings globalSettings)
		{
			this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
			this.globalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));

			// The pipeline is kept in Disposables. Do runs before SelectLatest, so the format
			// command updates immediately even while the blocking-time query is pending.
			Disposables.Add(sessionService.ObserveProperty(s => s.Database)
				.Do(database => // Update the command when the database changes.
				{
					setDisplayTimeFormatCommand?.NotifyCanExecuteChanged();
				})
				.SelectLatest((database, cancellationToken) => GetBlockingTimeAvailableAsync(database, cancellationToken))
				.Subscribe(value =>
				{
					// The value is null when there is no database, which disables every time type.
					IsBlockingTimeAvailable = value;
				}));
		}

		/// <summary>
		/// With no database this returns null without a query; otherwise it reads the connection
		/// header flag through InvokeAsync and passes the cancellation token along.
		/// </summary>
		private static async Task<bool?> GetBlockingTimeAvailableAsync(ISessionDatabase? database, CancellationToken cancellationToken)
		{
			return database == null
				? null
				: await database.InvokeAsync(
					context => context.Connection.Headers.BlockingTimeAvailable,
					cancellationToken);
		}

		/// <inheritdoc cref="ITimeGroupModel.IsBlockingTimeAvailable"/>
		[ObservableProperty]
		[NotifyCanExecuteChangedFor(nameof(SetDisplayTimeTypeCommand))]
		public partial bool? IsBlockingTimeAvailable { get; private set; }

		/// <summary>
		/// The [NotifyCanExecuteChangedFor] attribute on IsBlockingTimeAvailable makes this command
		/// re-query whenever that value changes.
		/// </summary>
		[RelayCommand(CanExecute = nameof(CanSetDisplayTimeType))]
		private void SetDisplayTimeType(ProfilerTimeType timeType)
		{
			globalSettings.DisplayTimeType = timeType;
		}

		private bool CanSetDisplayTimeType(ProfilerTimeType timeType)
		{
			// For example, true enables both time types, false enables only Total, and null
			// enables none.
			return IsBlockingTimeAvailable switch
			{
				true => true,
				false => timeType == ProfilerTimeType.Total,
				null => false,
			};
		}

		[RelayCommand(CanExecute = nameof(CanSetDisplayTimeFormat))]
		private void SetDisplayTimeFormat(ProfilerTimeFormat timeFormat)
		{
			globalSettings.DisplayTimeFormat = timeFormat;
		}

		/// <summary>
		/// The format argument is ignored, so every format option depends only on whether a
		/// database is open.
		/// </summary>
		private bool CanSetDisplayTimeFormat(ProfilerTimeFormat timeFormat)
		{
			return sessionService.Database != null;
		}

		/// <summary>
		/// This is called by the generated setter only when the value actually changes.
		/// </summary>
		partial void OnIsBlockingTimeAvailableChanged(bool? value)
		{
			if (value is false)
			{
				// This keeps the stored setting on the only time type that CanSetDisplayTimeType
				// still allows when blocking time is unavailable.
				globalSettings.DisplayTimeType = ProfilerTimeType.Total;
			}
		}
	}
}
