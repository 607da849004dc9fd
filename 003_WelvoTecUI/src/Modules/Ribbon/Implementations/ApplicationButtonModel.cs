/*
 * Supports the application menu's recent-document list. Opening an entry passes its local path to
 * the shared OpenSession command if the file still exists. If the file is gone, the user is asked
 * whether to remove the stale entry from RecentDocumentManager. Whether an entry can be opened
 * follows OpenSession's own CanExecute, and that command's change notifications are forwarded
 * here. RecentDocumentOpened is raised only after a successful hand-off to OpenSession.
 */
using ActiproSoftware.Windows.DocumentManagement;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Ribbon.Interfaces;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Ribbon.Implementations
{
	/// <inheritdoc cref="IApplicationButtonModel"/>
	internal partial class ApplicationButtonModel : ViewModel, IApplicationButtonModel
	{
		private readonly IGlobalCommands globalCommands;

		private readonly IMessageBoxService messageBoxService;

		public ApplicationButtonModel(IGlobalCommands globalCommands, RecentDocumentManager recentDocumentManager, IMessageBoxService messageBoxService)
		{
			this.globalCommands = globalCommands ?? throw new ArgumentNullException(nameof(globalCommands));

			RecentDocumentManager = recentDocumentManager ?? throw new ArgumentNullException(nameof(recentDocumentManager));

			this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));

			// The subscription is weak, so the global command does not keep this model alive.
			// Dispose removes it with exactly the same arguments.
			WeakEventManager<ICommand, EventArgs>.AddHandler(globalCommands.OpenSession, nameof(ICommand.CanExecuteChanged), OpenSessionCommand_CanExecuteChanged);
		}

		/// <inheritdoc cref="IApplicationButtonModel.RecentDocumentManager"/>
		public RecentDocumentManager RecentDocumentManager { get; }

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
				WeakEventManager<ICommand, EventArgs>.RemoveHandler(globalCommands.OpenSession, nameof(ICommand.CanExecuteChanged), OpenSessionCommand_CanExecuteChanged);
			}

			base.Dispose(disposing);
		}

		private void OpenSessionCommand_CanExecuteChanged(object? sender, EventArgs e)
		{
			// The generated command field is null until its property is first read; if it is still
			// null, no binding exists yet and there is nothing to notify.
			openRecentDocumentCommand?.NotifyCanExecuteChanged();
		}

		[RelayCommand(CanExecute = nameof(CanOpenRecentDocument))]
		private async Task OpenRecentDocumentAsync(IDocumentReference document)
		{
			ArgumentNullException.ThrowIfNull(document);

			// An entry with no location gives null, and the command then does nothing.
			if (document.Location?.LocalPath is not string filePath)
			{
				return;
			}

			// A missing file does not open a session; it leads to the removal prompt instead.
			if (File.Exists(filePath))
			{
				globalCommands.OpenSession.Execute(filePath);
				// This is reached only on the existing-file branch, after Execute returns.
				OnRecentDocumentOpened();
			}
			else if (await messageBoxService.ShowMessageBoxAsync(Strings.CannotOpenRecentFileMessage, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes) == MessageBoxResult.Yes)
			{
				// The entry is removed only when the user answers Yes, which is also the prompt's
				// default button.
				RecentDocumentManager.Documents.Remove(document);
			}
		}

		private bool CanOpenRecentDocument(IDocumentReference document)
		{
			// The document argument is ignored, so every entry is enabled or disabled together,
			// following OpenSession queried with a null parameter.
			return globalCommands.OpenSession.CanExecute(null);
		}

		/// <summary>
		/// Occurs when a recent document is successfully opened.
		/// </summary>
		public event EventHandler? RecentDocumentOpened;

		/// <summary>
		/// Raises the <see cref="RecentDocumentOpened"/> event.
		/// </summary>
		protected virtual void OnRecentDocumentOpened()
		{
			RecentDocumentOpened?.Invoke(this, EventArgs.Empty);
		}
	}
}
