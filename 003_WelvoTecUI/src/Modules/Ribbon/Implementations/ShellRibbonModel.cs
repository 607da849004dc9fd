using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using System;

namespace WelvoTec.UI.Modules.Ribbon.Implementations
{
	/// <inheritdoc cref="IShellRibbonModel"/>
	internal class ShellRibbonModel : ViewModel, IShellRibbonModel
	{
		public ShellRibbonModel(IGlobalSettings globalSettings, IGlobalCommands globalCommands, IRibbonSettings ribbonSettings, IApplicationButtonModel applicationButton, IHomeTabModel homeTab)
		{
			GlobalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));
			GlobalCommands = globalCommands ?? throw new ArgumentNullException(nameof(globalCommands));
			RibbonSettings = ribbonSettings ?? throw new ArgumentNullException(nameof(ribbonSettings));
			ApplicationButton = applicationButton ?? throw new ArgumentNullException(nameof(applicationButton));
			HomeTab = homeTab ?? throw new ArgumentNullException(nameof(homeTab));
		}

		/// <inheritdoc cref="IShellRibbonModel.GlobalSettings"/>
		public IGlobalSettings GlobalSettings { get; }

		/// <inheritdoc cref="IShellRibbonModel.GlobalCommands"/>
		public IGlobalCommands GlobalCommands { get; }

		/// <inheritdoc cref="IShellRibbonModel.RibbonSettings"/>
		public IRibbonSettings RibbonSettings { get; }

		/// <inheritdoc cref="IShellRibbonModel.ApplicationButton"/>
		public IApplicationButtonModel ApplicationButton { get; }

		/// <inheritdoc cref="IShellRibbonModel.HomeTab"/>
		public IHomeTabModel HomeTab { get; }

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources;
		/// <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Children are disposed only if their implementations are disposable, because the
			// interfaces do not require it.
			if (disposing)
			{
				(ApplicationButton as IDisposable)?.Dispose();
				(HomeTab as IDisposable)?.Dispose();
			}

			// Base disposal runs after the children so the base cleanup happens last.
			base.Dispose(disposing);
		}
	}
}
