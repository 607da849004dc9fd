/*
 * Backs the activation dialog. InitializeAsync prefills it from the stored activation. The
 * activate command sends either no key (trial mode) or the entered key to the activation manager,
 * and import hands off to the manager's import flow. Either kind of success shows a confirmation
 * and closes the dialog with true, while Cancel cancels the pending activation and closes with
 * false. IsActivating guards against overlapping activations and, through its change callback,
 * disables the import and activate commands while one runs.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Activation.Implementations;

internal partial class ActivationViewModel : DialogViewModel, IActivationViewModel
{
    readonly IMessageBoxService messageBoxService;
    readonly ICustomerService customerService;
    readonly IActivationManager activationManager;
    /// <summary>
    /// Passed to each activation started by the activate command, and cancelled by Cancel.
    /// </summary>
    readonly CancellationTokenSource cancelCts = new CancellationTokenSource();
    readonly RelayCommand importLicenseCommand;
    readonly RelayCommand activateCommand;

    [ObservableProperty]
    private string licenseKey = string.Empty;

    private ActivationMode activationMode;

    private int? remainingTrialDays;
    
    [ObservableProperty]
    public partial bool IsActivating { get; private set; }

    public ActivationViewModel(IActivationDialogSettings windowSettings,
                               IMessageBoxService messageBoxService,
                               ICustomerService customerService,
                               IActivationManager activationManager)
        : base(windowSettings)
    {
        if (messageBoxService == null)
            throw new ArgumentNullException(nameof(messageBoxService));
        if (customerService == null)
            throw new ArgumentNullException(nameof(customerService));
        if (activationManager == null)
            throw new ArgumentNullException(nameof(activationManager));

        this.messageBoxService = messageBoxService;
        this.customerService = customerService;
        this.activationManager = activationManager;

        this.GetFreeLicenseCommand = CommandHelper.CreateCommand(GetFreeLicenseAsync);
        this.BuyCommand = CommandHelper.CreateCommand(BuyAsync);
        // Only these two commands depend on IsActivating, so getting a free license, buying and
        // cancelling stay available during activation.
        this.importLicenseCommand = CommandHelper.CreateCommand(ImportLicenseAsync, () => !IsActivating);
        this.activateCommand = CommandHelper.CreateCommand(ActivateAsync, () => !IsActivating);
        this.CancelCommand = new RelayCommand(Cancel);

        this.Title = Strings.ProductActivation;
    }

    public ICommand GetFreeLicenseCommand { get; }
    public ICommand BuyCommand { get; }
    public ICommand ImportLicenseCommand => importLicenseCommand;
    public ICommand ActivateCommand => activateCommand;
    public ICommand CancelCommand { get; }

    /// <summary>
    /// Without a stored activation the dialog keeps its defaults: an empty key and the default
    /// ActivationMode value.
    /// </summary>
    public async Task InitializeAsync(CancellationToken cancellationToken = default)
    {
        var activation = await activationManager.GetActivationAsync(cancellationToken);
        if (activation == null)
            return;

        if (activation.LicenseType == LicenseType.Trial)
        {
            ActivationMode = ActivationMode.Trial;
            // Remaining days are shown only when the trial carries an expiration time, and
            // otherwise RemainingTrialDays stays null.
            if (activation.ExpirationTime.HasValue)
                RemainingTrialDays = CalculateRemainingDays(activation.ExpirationTime.Value);
        }
        else
        {
            ActivationMode = ActivationMode.LicenseKey;
            // A non-empty key would switch the mode through OnLicenseKeyChanged anyway, and the
            // explicit assignment also covers an empty key.
            LicenseKey = activation.LicenseKey;
        }
    }

    /// <summary>
    /// Rounds partial days up and never goes negative: 2.3 days left gives 3, 0.1 gives 1, and an
    /// expiration time already passed gives 0.
    /// </summary>
    private static int CalculateRemainingDays(DateTimeOffset expirationTime)
    {
        var now = DateTimeOffset.Now;
        return now < expirationTime ? (int)Math.Ceiling((expirationTime - now).TotalDays) : 0;
    }

    public ActivationMode ActivationMode
    {
        get => activationMode;
        set => this.SetProperty(ref activationMode, value);
    }

    public int InitialTrialDays
    {
        get => 30;
    }

    public int? RemainingTrialDays
    {
        get => remainingTrialDays;
        private set => this.SetProperty(ref remainingTrialDays, value);
    }

    void RaiseCanExecuteChanged()
    {
        importLicenseCommand.NotifyCanExecuteChanged();
        activateCommand.NotifyCanExecuteChanged();
    }

    async Task GetFreeLicenseAsync() =>
        await customerService.GetFreeLicenseAsync();

    async Task BuyAsync() =>
        await customerService.PurchaseLicenseAsync();

    async Task ImportLicenseAsync()
    {
        if (await activationManager.ImportActivationAsync())
            await OnSuccessfullyActivatedAsync();
    }

    async Task ActivateAsync()
    {
        // Uses cancelCts so that Cancel can abort an activation that is still in progress.
        if (await TryActivateAsync(cancelCts.Token))
            await OnSuccessfullyActivatedAsync();
    }

    async Task OnSuccessfullyActivatedAsync()
    {
        await messageBoxService.ShowInfoAsync(Strings.Activation_SuccessfullyActivatedMessage);
        this.Close(true);
    }

    async Task<bool> TryActivateAsync(CancellationToken cancellationToken)
    {
        switch (ActivationMode)
        {
            case ActivationMode.Trial:
                // Trial mode activates with a null license key.
                return await PerformActivateAsync(null, cancellationToken);

            case ActivationMode.LicenseKey:
                // An empty key shows an error instead of calling the manager, and counts as a
                // failed activation.
                if (string.IsNullOrEmpty(LicenseKey))
                {
                    await messageBoxService.ShowErrorAsync(Strings.Activation_LicenseKeyRequiredMessage);
                    return false;
                }
                else
                    return await PerformActivateAsync(LicenseKey, cancellationToken);

            default:
                // Any mode other than Trial or LicenseKey throws.
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Returns false without calling the manager if an activation is already running. The finally
    /// block clears IsActivating even when activation throws, so the commands are enabled again.
    /// </summary>
    async Task<bool> PerformActivateAsync(string licenseKey, CancellationToken cancellationToken)
    {
        if (IsActivating)
            return false;

        IsActivating = true;
        try
        {
            return await activationManager.ActivateAsync(licenseKey, cancellationToken);
        }
        finally
        {
            IsActivating = false;
        }
    }

    void Cancel()
    {
        this.cancelCts.Cancel();
        // Cancels the token before closing with false, so an activation still running gets a
        // cancelled token.
        this.Close(false);
    }

    partial void OnLicenseKeyChanged(string value)
    {
        // Entering any key selects license-key mode, but clearing the text does not switch back to
        // trial.
        if (!string.IsNullOrEmpty(value))
            this.ActivationMode = ActivationMode.LicenseKey;
    }

    partial void OnIsActivatingChanged(bool value)
    {
        this.RaiseCanExecuteChanged();
    }
}
