/*
 * Session form for profiling a Windows service, which requires elevated privileges. It adds a
 * service selector, a free-text argument field and a history of recent arguments to the
 * service-process form, and maps these to and from service session options. The service list loads
 * lazily: the first activation or a load of saved options starts a refresh. Filling options
 * requires a selected service.
 */
using System.Collections.ObjectModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.SessionConfigurator.Views;
using FluentValidation;
using FluentValidation.Results;
using System.Windows;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;

internal class ServiceSessionForm : ServiceProcessSessionForm, IServiceSessionForm {

	private readonly IServiceSessionFormSettings formSettings;
	private readonly IValidator<IServiceSessionForm> validator;

	/// <summary>
	/// Set by activation or by option loading, so activation starts its automatic refresh at most
	/// once; option loading refreshes regardless of this flag.
	/// </summary>
	private bool initialized;

	public IServiceSelectorModel ServiceSelector { get; }

	public IReadOnlyList<string> RecentArguments { get; }

	public override string Name => Strings.ServiceSessionFormName;

	public override ResourceKey LargeIcon => SessionConfiguratorResourceKeys.ServiceSessionLargeIcon;

	private string arguments = string.Empty;
	public string Arguments { get => this.arguments; set => this.SetProperty(ref this.arguments, value); }

	public ServiceSessionForm(ISessionFormDependencies baseDependencies, IServiceProcessSessionFormDependencies serviceProcessDependencies, IServiceSessionFormSettings formSettings, IServiceSelectorModel serviceSelector, IValidator<IServiceSessionForm> validator)
		: base("Service", baseDependencies, serviceProcessDependencies, formSettings, SessionFormFlags.ElevatedPrivilegesRequired
	) {
		this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
		this.ServiceSelector = serviceSelector ?? throw new ArgumentNullException(nameof(serviceSelector));
		this.validator = validator ?? throw new ArgumentNullException(nameof(validator));
		// Read-only wrapper over the settings collection, so entries that SaveSettings adds appear
		// here without rebuilding the list.
		this.RecentArguments = new ReadOnlyObservableCollection<string>(formSettings.RecentArguments);
	}

	protected override void Dispose(bool disposing) {
		// The form disposes the injected selector along with itself.
		if (disposing)
			this.ServiceSelector.Dispose();

		base.Dispose(disposing);
	}

	protected override void OnActivated() {
		base.OnActivated();

		if (!initialized) {
			initialized = true;
			Async.Begin(() => this.ServiceSelector.RefreshAsync());
		}
	}

	public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions) {
		ArgumentNullException.ThrowIfNull(sessionOptions);
		return sessionOptions is ServiceSessionOptions;
	}

	public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions) {
		ArgumentNullException.ThrowIfNull(sessionOptions);
		var options = (ServiceSessionOptions)sessionOptions;

		base.LoadSessionOptions(sessionOptions);

		this.initialized = true;
		Async.Begin(async () => {
			// The saved service is selected only after the refresh finishes. If the refresh fails,
			// the list is empty and SelectOrClear leaves nothing selected.
			await this.ServiceSelector.RefreshAsync();
			this.ServiceSelector.SelectOrClear(options.ServiceName);
		});
		// Arguments are applied right away, before the asynchronous selection completes; a null
		// saved value becomes an empty string.
		this.Arguments = options.Arguments ?? string.Empty;
	}

	public override ValidationResult Validate() {
		return this.validator.Validate(this);
	}

	protected override ProfilerSessionOptions CreateSessionOptions() {
		return new ServiceSessionOptions();
	}

	protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions) {
		ArgumentNullException.ThrowIfNull(sessionOptions);
		var options = (ServiceSessionOptions)sessionOptions;

		base.FillSessionOptions(sessionOptions);

		// Guards callers that fill options without passing validation first, since validation also
		// rejects a missing service.
		if (this.ServiceSelector.SelectedItem is null) throw new InvalidOperationException("No service selected.");

		options.ServiceName = this.ServiceSelector.SelectedItem.ServiceName;
		options.Arguments = SessionFormHelper.WhiteSpaceToNull(this.Arguments);
	}

	public override void SaveSettings() {
		base.SaveSettings();
		SessionFormHelper.AddRecent(this.Arguments, this.formSettings.RecentArguments);
	}

}
