/*
 * A session configurator dialog model with a list of session forms and an optionally active one,
 * an async start command, a cancel command, an optional result, and a way to load existing session
 * options.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface ISessionConfiguratorViewModel : IDialogViewModel
{
    IReadOnlyList<ISessionForm> SessionForms { get; }
    ISessionForm? ActiveSessionForm { get; set; }

    IAsyncRelayCommand StartCommand { get; }
    IRelayCommand CancelCommand { get; }

    ISessionConfiguratorResult? Result { get; }

    void LoadSessionOptions(ProfilerSessionOptions sessionOptions);
}
