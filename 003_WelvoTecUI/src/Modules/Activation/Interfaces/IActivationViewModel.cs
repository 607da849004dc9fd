/*
 * Describes the activation dialog's state and actions: the chosen ActivationMode, initial and
 * remaining trial days, the entered license key, an in-progress flag and five commands for the
 * view. InitializeAsync is a separate, cancellable step the dialog exposes for setting itself up.
 */
using WelvoTec.UI.Core.Mvvm;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelvoTec.UI.Modules.Activation.Interfaces;

internal interface IActivationViewModel : IDialogViewModel
{
    ActivationMode ActivationMode { get; set; }

    int InitialTrialDays { get; }

    /// <summary>
    /// Nullable, unlike InitialTrialDays, so a value may be absent.
    /// </summary>
    int? RemainingTrialDays { get; }

    string? LicenseKey { get; set; }

    bool IsActivating { get; }

    ICommand GetFreeLicenseCommand { get; }

    ICommand BuyCommand { get; }

    ICommand ImportLicenseCommand { get; }

    ICommand ActivateCommand { get; }

    ICommand CancelCommand { get; }

    Task InitializeAsync(CancellationToken cancellationToken = default);
}
