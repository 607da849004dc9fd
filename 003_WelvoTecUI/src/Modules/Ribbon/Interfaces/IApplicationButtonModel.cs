/*
 * An application button model with a recent document manager, an async command that opens a
 * document reference, and a RecentDocumentOpened event.
 */
using System;
using ActiproSoftware.Windows.DocumentManagement;
using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Modules.Ribbon.Interfaces;

interface IApplicationButtonModel
{
    RecentDocumentManager RecentDocumentManager { get; }
    IAsyncRelayCommand<IDocumentReference> OpenRecentDocumentCommand { get; }

    event EventHandler? RecentDocumentOpened;
}
