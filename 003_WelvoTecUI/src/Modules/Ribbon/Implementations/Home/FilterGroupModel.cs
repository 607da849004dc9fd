/*
 * Drives the ribbon's thread-filter group. The filter can be picked only while a session database
 * exists, and the filter popup closes whenever the selected thread filter changes. Both reactions
 * come from property-change subscriptions created in the constructor and kept in Disposables.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Shell.Interfaces;
using System;

namespace WelvoTec.UI.Modules.Ribbon.Implementations.Home
{
	/// <inheritdoc cref="IFilterGroupModel"/>
	internal partial class FilterGroupModel : ViewModel, IFilterGroupModel
	{
		public FilterGroupModel(ISessionService sessionService, IShellRegions shellRegions, IThreadFilterService threadFilterService)
		{
			ArgumentNullException.ThrowIfNull(sessionService);

			ShellRegions = shellRegions ?? throw new ArgumentNullException(nameof(shellRegions));

			ThreadFilterService = threadFilterService ?? throw new ArgumentNullException(nameof(threadFilterService));

			// The two subscriptions are collected in Disposables instead of being held in separate
			// fields.
			Disposables.AddRange([
				// CanSelectThreadFilter
				sessionService.ObserveProperty(s => s.Database).Subscribe(database =>
				{
					// A null database (no open session) disables filter selection; any non-null
					// database enables it.
					CanSelectThreadFilter = database != null;
				}),
				// IsThreadFilterPopupOpen
				threadFilterService.ObserveProperty(s => s.ThreadFilter).Subscribe(threadFilter =>
				{
					// The new value is ignored, so any filter change closes the popup, whatever
					// was picked.
					IsThreadFilterPopupOpen = false;
				}),
			]);
		}

		/// <inheritdoc cref="IFilterGroupModel.ShellRegions"/>
		public IShellRegions ShellRegions { get; }

		/// <inheritdoc cref="IFilterGroupModel.ThreadFilterService"/>
		public IThreadFilterService ThreadFilterService { get; }

		/// <inheritdoc cref="IFilterGroupModel.CanSelectThreadFilter"/>
		[ObservableProperty]
		public partial bool CanSelectThreadFilter { get; private set; }

		/// <inheritdoc cref="IFilterGroupModel.IsThreadFilterPopupOpen"/>
		[ObservableProperty]
		public partial bool IsThreadFilterPopupOpen { get; set; }
	}
}
