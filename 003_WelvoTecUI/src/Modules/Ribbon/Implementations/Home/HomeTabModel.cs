using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using System;

namespace WelvoTec.UI.Modules.Ribbon.Implementations.Home
{
	/// <inheritdoc cref="IHomeTabModel"/>
	internal class HomeTabModel : ViewModel, IHomeTabModel
	{
		public HomeTabModel(ITimeGroupModel timeGroup, IFilterGroupModel filterGroup, ILanguageGroupModel languageGroup, IMiscellaneousGroupModel miscellaneousGroup)
		{
			TimeGroup = timeGroup ?? throw new ArgumentNullException(nameof(timeGroup));

			FilterGroup = filterGroup ?? throw new ArgumentNullException(nameof(filterGroup));

			LanguageGroup = languageGroup ?? throw new ArgumentNullException(nameof(languageGroup));

			MiscellaneousGroup = miscellaneousGroup ?? throw new ArgumentNullException(nameof(miscellaneousGroup));
		}

		/// <inheritdoc cref="IHomeTabModel.TimeGroup"/>
		public ITimeGroupModel TimeGroup { get; }

		/// <inheritdoc cref="IHomeTabModel.FilterGroup"/>
		public IFilterGroupModel FilterGroup { get; }

		/// <inheritdoc cref="IHomeTabModel.LanguageGroup"/>
		public ILanguageGroupModel LanguageGroup { get; }

		/// <inheritdoc cref="IHomeTabModel.MiscellaneousGroup"/>
		public IMiscellaneousGroupModel MiscellaneousGroup { get; }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources;
		/// <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Each group is disposed only if its implementation is disposable; the interfaces
			// alone do not guarantee it.
			if (disposing)
			{
				(TimeGroup as IDisposable)?.Dispose();
				(FilterGroup as IDisposable)?.Dispose();
				(LanguageGroup as IDisposable)?.Dispose();
				(MiscellaneousGroup as IDisposable)?.Dispose();
			}

			// Base disposal runs last, after all child groups are released.
			base.Dispose(disposing);
		}
	}
}
