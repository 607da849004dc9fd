/*
 * Lets the ribbon change the programming language used for display. The command writes the choice
 * to globalSettings and is enabled only while the session has a database. A Database
 * property-change handler is attached in the constructor and detached in Dispose, and each change
 * makes the command re-query its CanExecute.
 */
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces.Home;
using WelvoTec.UI.Modules.Session.Interfaces;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.Ribbon.Implementations.Home
{
	/// <inheritdoc cref="ILanguageGroupModel"/>
	internal partial class LanguageGroupModel : ViewModel, ILanguageGroupModel
	{
		private readonly ISessionService sessionService;

		private readonly IGlobalSettings globalSettings;

		public LanguageGroupModel(ISessionService sessionService, IGlobalSettings globalSettings)
		{
			this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
			this.globalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));

			// This handler holds the model through sessionService, so Dispose must remove it with
			// the same property selector and method.
			this.sessionService.AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources;
		/// <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// This mirrors the registration in the constructor.
				sessionService.RemovePropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
			}

			base.Dispose(disposing);
		}

		private void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
		{
			// The generated command field may be null if the command property was never read; in
			// that case nothing is bound and nothing needs refreshing.
			setDisplayLanguageCommand?.NotifyCanExecuteChanged();
		}

		[RelayCommand(CanExecute = nameof(CanSetDisplayLanguage))]
		private void SetDisplayLanguage(ProgrammingLanguage language)
		{
			// The new language goes straight into the global settings, which other views read.
			globalSettings.DisplayProgrammingLanguage = language;
		}

		private bool CanSetDisplayLanguage(ProgrammingLanguage language)
		{
			// The language argument is ignored, so every language option is enabled or disabled
			// together.
			return sessionService.Database != null;
		}
	}
}
