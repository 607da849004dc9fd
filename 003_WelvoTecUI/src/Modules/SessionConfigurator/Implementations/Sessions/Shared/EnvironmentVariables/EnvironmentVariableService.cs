/*
 * Lets the user edit a list of environment variables in a modal dialog. Each call builds a fresh
 * view through the injected factory and loads the current variables into its view model. It then
 * shows the view through the dialog service and hands back the parsed list only when the dialog
 * was confirmed.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;
using WelvoTec.UI.Modules.SessionConfigurator.Views.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;

internal class EnvironmentVariableService : IEnvironmentVariableService
{
    private readonly IDialogService dialogService;

    private readonly Func<EnvironmentVariablesView> environmentVariablesViewFactory;

    public EnvironmentVariableService(IDialogService dialogService, Func<EnvironmentVariablesView> environmentVariablesViewFactory)
    {
        this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        this.environmentVariablesViewFactory = environmentVariablesViewFactory ?? throw new ArgumentNullException(nameof(environmentVariablesViewFactory));
    }

    public async Task<IEnvironmentVariable[]?> EditEnvironmentVariablesAsync(IEnumerable<IEnvironmentVariable> environmentVariables, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(environmentVariables);
        EnvironmentVariablesView environmentVariablesView = environmentVariablesViewFactory();
        // Relies on the view's DataContext being the view model; any other DataContext throws
        // InvalidCastException.
        IEnvironmentVariablesViewModel environmentVariablesViewModel = (IEnvironmentVariablesViewModel)environmentVariablesView.DataContext;
        environmentVariablesViewModel.LoadEnvironmentVariables(environmentVariables);
        // A true dialog result returns the list built by OkCommand; any other result returns null,
        // so a caller can tell a cancelled dialog from an empty list.
        return (await dialogService.ShowDialogAsync(environmentVariablesView, cancellationToken)).Value ? environmentVariablesViewModel.Result : null;
    }
}
