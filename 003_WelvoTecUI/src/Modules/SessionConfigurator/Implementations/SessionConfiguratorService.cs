using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// UI services.
/// </summary>
internal class SessionConfiguratorService : ISessionConfiguratorService
{
    private readonly IDialogService dialogService;
    private readonly Func<SessionConfiguratorView> sessionConfiguratorViewFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="SessionConfiguratorService"/> class.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="sessionConfiguratorViewFactory">The session configurator view factory method.</param>
    public SessionConfiguratorService(
        IDialogService dialogService,
        Func<SessionConfiguratorView> sessionConfiguratorViewFactory)
    {
        this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        this.sessionConfiguratorViewFactory = sessionConfiguratorViewFactory ?? throw new ArgumentNullException(nameof(sessionConfiguratorViewFactory));
    }

    /// <summary>
    /// Shows a dialog to configure a new profiling session.
    /// </summary>
    /// <param name="sessionOptions">The existing session options to fill the form with.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The task object representing the asynchronous operation.</returns>
    public async Task<ISessionConfiguratorResult?> ConfigureSessionAsync(ProfilerSessionOptions? sessionOptions = default, CancellationToken cancellationToken = default)
    {
        var view = sessionConfiguratorViewFactory();
        // The factory must return a view whose DataContext implements
        // ISessionConfiguratorViewModel, or the cast throws.
        var viewModel = (ISessionConfiguratorViewModel)view.DataContext;

        // Passing null keeps the form chosen on activation; given options pick the first form that
        // can load them.
        if (sessionOptions is not null)
        {
            // Options are loaded before showing, so the chosen form is already active when
            // activation runs and the remembered form is not restored over it.
            viewModel.LoadSessionOptions(sessionOptions);
        }

        var dialogResult = await dialogService.ShowDialogAsync(view, cancellationToken);
        // A canceled dialog returns null rather than a result.
        return dialogResult.Value ? viewModel.Result : default;
    }
}
