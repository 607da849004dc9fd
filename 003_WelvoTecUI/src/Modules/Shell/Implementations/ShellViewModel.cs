/*
 * Backs the main window. Its title follows the open session database and the license type,
 * IsFreeLicense tracks the license, and IsCommercialUse is read once at construction. Close
 * requests raised by the shell service close the window, and CanCloseAsync lets the registered
 * close guards veto closing before the base check runs.
 */
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Infrastructure;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Messages;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Activation.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Shell.Interfaces;
using WelvoTec.Web.Client.Licensing;

namespace WelvoTec.UI.Modules.Shell.Implementations;

partial class ShellViewModel : WindowViewModel,
	IShellViewModel
{
	private readonly ICustomerService customerService;
	private readonly IProgressService progressService;
	private readonly IShellService shellService;

	public ShellViewModel(ISessionService sessionService, IActivationService activationService, ICommercialUseService commercialUseService, ICustomerService customerService, IProgressService progressService, IShellService shellService, IDockingService dockingService, IShellRegions shellRegions, IShellWindowSettings windowSettings)
	: base(windowSettings)
	{
		// These three are used only inside the constructor, so they are checked but not stored.
		ArgumentNullException.ThrowIfNull(sessionService);
		ArgumentNullException.ThrowIfNull(activationService);
		ArgumentNullException.ThrowIfNull(commercialUseService);

		this.customerService = customerService ?? throw new ArgumentNullException(nameof(customerService));
		this.progressService = progressService ?? throw new ArgumentNullException(nameof(progressService));
		this.shellService = shellService ?? throw new ArgumentNullException(nameof(shellService));

		DockingService = dockingService ?? throw new ArgumentNullException(nameof(dockingService));
		ShellRegions = shellRegions ?? throw new ArgumentNullException(nameof(shellRegions));

		this.shellService.CloseRequested += ShellService_CloseRequested;

		// CombineLatest emits once both the database and the license type have produced a value,
		// then again on each change of either. GetWindowTitleAsync turns each pair into a title,
		// using a token supplied by SelectLatest.
		Disposables.Add(
			sessionService
				.ObserveProperty(s => s.Database)
				.CombineLatest(activationService.ObserveProperty(a => a.LicenseType))
				.SelectLatest(
					(x, ct) => GetWindowTitleAsync(x.Item1, x.Item2, ct))
				.Subscribe(title => Title = title));

		Disposables.Add(
			activationService
				.ObserveProperty(a => a.LicenseType)
				.Subscribe(licenseType => IsFreeLicense = licenseType == LicenseType.Free));

		// Evaluated once, so the value reflects the clock and account at startup and is not
		// refreshed later.
		IsCommercialUse = commercialUseService.IsCommercialUse();
	}

	public IDockingService DockingService { get; }

	public IShellRegions ShellRegions { get; }

	public IReadOnlyList<IProgressInfo> Operations => progressService.Operations;

	[ObservableProperty]
	public partial bool IsFreeLicense { get; private set; }

	[ObservableProperty]
	public partial bool IsCommercialUse { get; private set; }

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing)
		{
			// Detached so the shell service no longer holds this view model or closes it after
			// disposal.
			shellService.CloseRequested -= ShellService_CloseRequested;
		}
	}

	private void ShellService_CloseRequested(object? sender, EventArgs e)
	{
		Close();
	}

	public override async Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default)
	{
		// A copy is iterated so that guards added or removed while an earlier guard is awaited do
		// not break the enumeration.
		var closeGuards = shellService.CloseGuards.ToList();
		foreach (var closeGuard in closeGuards)
		{
			// The first guard that returns false stops the loop; later guards and the base check
			// are not asked.
			if(!await closeGuard(cancellationToken))
				return false;
		}

		return await base.CanCloseAsync(dialogResult, cancellationToken);
	}

	[RelayCommand]
	private async Task UpgradeLicenseAsync()
	{
		await customerService.PurchaseLicenseAsync();
	}

	private static async Task<string> GetWindowTitleAsync(ISessionDatabase? database, LicenseType? licenseType, CancellationToken cancellationToken)
	{
		var title = Strings.ApplicationTitle;
		if (database != null)
		{
			var headerTitle = await database.InvokeAsync(
				context => context.Connection.Headers.SessionOptions?.Title,
				cancellationToken);

			if (headerTitle != null)
			{
				title = string.Format(Strings.ApplicationTitleWithInfo, headerTitle);
			}
		}

		// Example: a database whose header title is set yields ApplicationTitleWithInfo filled
		// with that title. A Free license then wraps the whole string in
		// FreeLicenseApplicationTitle. With no database or a null header title, the plain
		// ApplicationTitle is used.
		return licenseType == LicenseType.Free ? string.Format(Strings.FreeLicenseApplicationTitle, title) : title;
	}
}
