/*
 * Dialog base: Close raises a close request carrying the result; WindowSettings is recast to
 * dialog settings.
 */
namespace WelvoTec.UI.Core.Mvvm;

internal abstract class DialogViewModel(IDialogSettings windowSettings) : WindowViewModel(windowSettings), IDialogViewModel
{
    public new IDialogSettings WindowSettings => (IDialogSettings)base.WindowSettings;

    public void Close(bool? result) => OnCloseRequested(new CloseRequestedEventArgs(result));
}
