/*
 * Shows a DialogView modally by wrapping it in a new DialogWindow on each call and handing that to
 * the window service; the service's nullable result is returned unchanged.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Services.Views;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class DialogService : IDialogService
{
    private readonly IWindowService windowService;

    public DialogService(IWindowService windowService)
    {
        this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
    }

    public async Task<bool?> ShowDialogAsync(DialogView view, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(view);

        var dialogWindow = new DialogWindow(view);
        return await windowService.ShowDialogAsync(dialogWindow, cancellationToken);
    }
}
