/*
 * View model that lists Windows services for selection and reloads them on demand through a
 * trigger client created with elevated privileges. Refreshes are serialized by an async lock and
 * are cancelled by the caller's token or by disposal. A failed load clears both the list and the
 * selection. A successful load replaces the items in one batch and reselects the previously chosen
 * service by name. The session form calls RefreshAsync and then SelectOrClear to apply a saved
 * selection.
 */
using WelvoTec.UI.Core.Helpers;
using WelvoTec.Foundation.Trigger;
using Microsoft.Extensions.Logging;
using Nito.AsyncEx;
using System.Windows.Input;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;

internal class ServiceSelectorModel : SelectorModel<IServiceItem>, IServiceSelectorModel {

	private readonly ITriggerService triggerService;
	private readonly IMouseService mouseService;
	private readonly ILogger<ServiceSelectorModel> logger;
	/// <summary>
	/// Serializes refreshes so two concurrent loads cannot interleave their clear and add steps.
	/// </summary>
	private readonly AsyncLock mutex = new();
	/// <summary>
	/// Cancelled on dispose and linked into every refresh's token, so both running and waiting
	/// refreshes stop.
	/// </summary>
	private readonly CancellationTokenSource disposeCts = new();

	public ICommand RefreshCommand { get; }

	public ServiceSelectorModel(ITriggerService triggerService, IMouseService mouseService, ILogger<ServiceSelectorModel> logger) {
		this.triggerService = triggerService ?? throw new ArgumentNullException(nameof(triggerService));
		this.mouseService = mouseService ?? throw new ArgumentNullException(nameof(mouseService));
		this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

		this.RefreshCommand = CommandHelper.CreateCommand(() => this.RefreshAsync());
	}

	public void Dispose() {
		this.Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing) {
		if (disposing)
			this.disposeCts.Cancel();
	}

	public async Task<bool> RefreshAsync(CancellationToken cancellationToken = default) {

		using var mouseCursor = mouseService.BeginAsyncWaitCursor();

		using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, disposeCts.Token);
		using (await mutex.LockAsync(linkedCts.Token)) {
			// Load items
			List<ServiceItem> items;
			try {
				await using var triggerClient = await triggerService.CreateClientAsync(TriggerFlags.ElevatedPrivileges, linkedCts.Token);
				var processList = await triggerClient.GetWindowsServicesAsync(linkedCts.Token);
				items = processList.Select(s => new ServiceItem(s.ServiceName, s.DisplayName))
					.OrderBy(i => i.DisplayName, StringComparer.CurrentCultureIgnoreCase).ToList();
			} catch (Exception ex) when (ex is not OperationCanceledException) {
				logger.LogError(ex, "Error while refreshing the service session configurator service list.");
				this.Items.Clear();
				this.SelectedItem = null;
				return false;
			}

			// Save selection
			var selectedServiceName = this.SelectedItem?.ServiceName;

			// Update items
			using (this.Items.DeferNotifications()) {
				this.Items.Clear();
				this.Items.AddRange(items);
			}

			// Restore selection
			this.SelectOrClear(selectedServiceName);

		}

		return true;
	}

	public void SelectOrClear(string? serviceName) {
		// Matching is exact and case-sensitive. If the service is no longer listed after a
		// refresh, FirstOrDefault returns null and the selection is cleared.
		if (serviceName is not null)
			this.SelectedItem = this.Items.FirstOrDefault(i => i.ServiceName == serviceName);
		else
			this.SelectedItem = null;
	}

}
