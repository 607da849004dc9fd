using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations;

/// <summary>
/// UI services.
/// </summary>
internal class ProfilingFilterService : IProfilingFilterService
{
    private readonly IDialogService dialogService;
    private readonly Func<ProfilingFiltersView> profilingFiltersViewFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilingFilterService"/> class.
    /// </summary>
    /// <param name="dialogService">The dialog service instance.</param>
    /// <param name="profilingFiltersViewFactory">The profiling filters view factory method.</param>
    public ProfilingFilterService(
        IDialogService dialogService,
        Func<ProfilingFiltersView> profilingFiltersViewFactory)
    {
        this.dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        this.profilingFiltersViewFactory = profilingFiltersViewFactory ?? throw new ArgumentNullException(nameof(profilingFiltersViewFactory));
    }

    /// <summary>
    /// Shows a dialog to configure profiling filters.
    /// </summary>
    /// <param name="filters">An enumeration of profiling filters.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>The task object representing the asynchronous operation.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="filters"/> is <see langword="null"/>.</exception>
    public async Task<ProfilingFilter[]?> ConfigureFiltersAsync(IEnumerable<ProfilingFilter> filters, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filters);

        // The view model is taken from the view's DataContext, so the factory must return a view
        // whose DataContext already implements IProfilingFiltersViewModel; otherwise the cast
        // throws.
        var view = profilingFiltersViewFactory();
        var viewModel = (IProfilingFiltersViewModel)view.DataContext;
        // Filters are loaded before the dialog is shown so the text box opens with the current
        // entries.
        viewModel.LoadFilters(filters);

        var dialogResult = await dialogService.ShowDialogAsync(view, cancellationToken);
        // Only a true dialog result returns the edited filters; false yields null, so callers can
        // tell cancel from an empty filter list.
        return dialogResult.Value ? viewModel.Result : default;
    }
}
