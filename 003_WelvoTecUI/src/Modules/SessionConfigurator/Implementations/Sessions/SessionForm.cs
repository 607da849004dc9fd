/*
 * Base view model for a session configuration form. It holds the shared profiling selectors passed
 * in through the dependencies, plus a private list of profiling filters that consumers see
 * read-only. Saved settings go through ProfilerSessionOptions: on first activation the stored
 * bytes are deserialized and loaded into the selectors, ToSessionOptions has the derived form
 * create an options object and then fills it from the selectors, and SaveSettings serializes that
 * object back. When the user picks Custom in the method filter, the filter editor opens. The
 * isProgrammaticChange flag suppresses this while code is changing selections.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using FluentValidation.Results;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

internal abstract partial class SessionForm : ViewModel, ISessionForm
{
	#region Private fields

	private readonly ISessionFormSettings formSettings;
	private readonly IProfilingFilterService profilingFilterService;
	private readonly IDisposable subscriptions;
	private readonly BindableCollection<ProfilingFilter> profilingFilters = new();

	/// <summary>
	/// True only inside a BeginProgrammaticChange scope. While it is set, the Custom subscription
	/// ignores method-filter changes.
	/// </summary>
	private bool isProgrammaticChange;
	/// <summary>
	/// Set by LoadSessionOptions. Once true, OnActivated stops restoring saved settings, so the
	/// user's edits survive later activations.
	/// </summary>
	private bool sessionOptionsLoaded;

	#endregion

	#region Constructor

	protected SessionForm(string key, ISessionFormDependencies dependencies, ISessionFormSettings formSettings, SessionFormFlags flags = SessionFormFlags.None)
	{
		ArgumentNullException.ThrowIfNull(dependencies);

		Key = key ?? throw new ArgumentNullException(nameof(key));
		this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
		profilingFilterService = dependencies.ProfilingFilterService ?? throw new ArgumentNullException(nameof(dependencies.ProfilingFilterService));
		ProfilingMode = dependencies.ProfilingMode ?? throw new ArgumentNullException(nameof(ProfilingMode));
		MethodFilter = dependencies.MethodFilter ?? throw new ArgumentNullException(nameof(MethodFilter));
		ProfilingLevel = dependencies.ProfilingLevel ?? throw new ArgumentNullException(nameof(ProfilingLevel));
		ProfilingFlags = dependencies.ProfilingFlags ?? throw new ArgumentNullException(nameof(ProfilingFlags));
		// The wrapper lets bindings observe changes but not modify the list. Within this class,
		// filters change only through SetProfilingFilters.
		ProfilingFilters = new ReadOnlyObservableCollection<ProfilingFilter>(profilingFilters);

		EditProfilingFiltersCommand = CommandHelper.CreateCommand(EditProfilingFiltersAsync);

		// The first subscription requires elevation consent only when the trigger service asks for
		// it and the form was created with ElevatedPrivilegesRequired; for example, true with
		// flags None gives false. The second skips the first notification and then opens the
		// filter editor only for a non-null Custom selection that was not made programmatically.
		subscriptions = new CompositeDisposable(
			dependencies.TriggerService.ObserveProperty(p => p.IsElevationConsentRequired).Subscribe(
				value => IsElevationConsentRequired = value && flags.HasFlag(SessionFormFlags.ElevatedPrivilegesRequired)),
			MethodFilter.ObserveProperty(m => m.SelectedItem).Skip(1)
				.Where(item => item is not null && item.Value == WelvoTec.Foundation.Session.Filtering.MethodFilter.Custom && !isProgrammaticChange)
				.Subscribe(_ => Async.Begin(EditProfilingFiltersAsync))
		);
	}

	#endregion

	#region Public properties

	public string Key { get; }

	public abstract string Name { get; }

	public abstract ResourceKey LargeIcon { get; }

	public ISessionFormSettings FormSettings => formSettings;

	public IProfilingModeModel ProfilingMode { get; }

	public IMethodFilterModel MethodFilter { get; }

	public IProfilingLevelModel ProfilingLevel { get; }

	public IProfilingFlagsModel ProfilingFlags { get; }

	public IReadOnlyList<ProfilingFilter> ProfilingFilters { get; }

	public ICommand EditProfilingFiltersCommand { get; }

	#endregion

	#region Protected method

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			subscriptions.Dispose();
		}

		base.Dispose(disposing);
	}

	#endregion

	#region Public properties

	[ObservableProperty]
	public partial bool IsActive { get; set; }

	/// <summary>
	/// Its backing field is declared at the end of the class. Only the trigger-service subscription
	/// sets this property.
	/// </summary>
	public bool IsElevationConsentRequired
	{
		get => isElevationConsentRequired;
		private set => SetProperty(ref isElevationConsentRequired, value);
	}

	/// <summary>
	/// The source-generated IsActive setter calls this when the value changes, routing each toggle
	/// to the virtual activation hooks.
	/// </summary>
	partial void OnIsActiveChanged(bool value)
	{
		if (value)
			this.OnActivated();
		else
			this.OnDeactivated();
	}

	#endregion

	#region Protected methods

	/// <summary>
	/// Called when the session form is activated.
	/// </summary>
	/// <remarks>
	/// The base implementation loads session options from form settings.
	/// An override must call this base implementation to ensure form settings are applied.
	/// </remarks>
	protected virtual void OnActivated()
	{
		if (sessionOptionsLoaded)
		{
			return;
		}

		// With no saved bytes, nothing is loaded and sessionOptionsLoaded stays false, so each
		// later activation checks the settings again.
		if (formSettings.SessionOptions != null)
		{
			var sessionOptions = ProfilerSessionOptions.Deserialize(formSettings.SessionOptions);
			LoadSessionOptions(sessionOptions);
		}
	}

	/// <summary>
	/// Called when the session form is deactivated.
	/// </summary>
	/// <remarks>
	/// The base implementation does nothing.
	/// </remarks>
	protected virtual void OnDeactivated()
	{
	}

	/// <summary>
	/// Creates the session options for this session form.
	/// </summary>
	protected abstract ProfilerSessionOptions CreateSessionOptions();

	#endregion

	#region Public methods

	public virtual void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);

		// This keeps the Custom subscription from opening the editor while saved options are
		// restored.
		using var _ = BeginProgrammaticChange();
		// If a selector ends up with no selection, FillSessionOptions throws and the validator
		// reports the missing value until the user picks one.
		ProfilingMode.SelectOrClear(sessionOptions.ProfilingMode);
		MethodFilter.SelectOrClear(sessionOptions.ProfiledMethods);
		ProfilingLevel.SelectOrClear(sessionOptions.ProfilingLevel);
		ProfilingFlags.SetSelectedFlags(sessionOptions.ProfilingFlags);
		SetProfilingFilters(sessionOptions.ProfilingFilters);

		// This is reached only if every step succeeded. If a step throws, the flag stays false,
		// and the using scope still clears isProgrammaticChange.
		sessionOptionsLoaded = true;
	}

	public ProfilerSessionOptions ToSessionOptions()
	{
		// The derived form creates the options object, and FillSessionOptions then adds the shared
		// selector values. Overrides of FillSessionOptions can add more.
		var sessionOptions = CreateSessionOptions();
		FillSessionOptions(sessionOptions);

		return sessionOptions;
	}

	public abstract bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions);

	public abstract ValidationResult Validate();

	public virtual void SaveSettings()
	{
		// If a required selector is empty, ToSessionOptions throws before the assignment, and the
		// stored settings keep their previous value.
		formSettings.SessionOptions = ToSessionOptions().Serialize();
	}

	#endregion

	#region Protected methods

	protected virtual void FillSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);

		// These checks mirror SessionFormValidator, so callers should validate first to get
		// messages instead of exceptions.
		if (ProfilingMode.SelectedItem is null)
		{
			throw new InvalidOperationException("No profiling mode selected.");
		}

		if (MethodFilter.SelectedItem is null)
		{
			throw new InvalidOperationException("No method filter selected.");
		}

		if (ProfilingLevel.SelectedItem is null)
		{
			throw new InvalidOperationException("No profiling level selected.");
		}

		sessionOptions.ProfilingMode = ProfilingMode.SelectedItem.Value;
		sessionOptions.ProfiledMethods = MethodFilter.SelectedItem.Value;
		sessionOptions.ProfilingLevel = ProfilingLevel.SelectedItem.Value;
		sessionOptions.ProfilingFlags = ProfilingFlags.GetSelectedFlags();
		// The filters are appended to whatever list the options object already holds, not
		// assigned.
		sessionOptions.ProfilingFilters.AddRange(profilingFilters);
	}

	#endregion

	#region Private methods

	private IDisposable BeginProgrammaticChange()
	{
		// Scopes cannot nest: an inner dispose would clear the flag while the outer change was
		// still running.
		if (isProgrammaticChange)
		{
			throw new InvalidOperationException("Programmatic change already in progress.");
		}

		isProgrammaticChange = true;

		return new DisposeAction(() => isProgrammaticChange = false);
	}

	private async Task EditProfilingFiltersAsync()
	{
		// The editor starts from the current filters. A null result leaves both the filters and
		// the method filter unchanged.
		var filters = await profilingFilterService.ConfigureFiltersAsync(profilingFilters);

		if (filters is not null)
		{
			using var _ = BeginProgrammaticChange();
			SetProfilingFilters(filters);

			// An empty result replaces the filters but does not change the method filter. The
			// validator then reports Custom with no filters.
			if (filters.Length > 0)
			{
				// This runs inside the programmatic scope, so the Custom subscription does not
				// reopen the editor it just closed.
				MethodFilter.Select(WelvoTec.Foundation.Session.Filtering.MethodFilter.Custom);
			}
		}
	}

	private void SetProfilingFilters(IEnumerable<ProfilingFilter> filters)
	{
		// Clear and AddRange run inside one deferred-notification scope, which ends when the
		// method returns.
		using var _ = profilingFilters.DeferNotifications();

		profilingFilters.Clear();
		profilingFilters.AddRange(filters);
	}

	#endregion

	/// <summary>
	/// By default the form can close with any dialog result. Overrides can return false to keep it
	/// open.
	/// </summary>
	public virtual Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default)
	{
		return Task.FromResult(true);
	}

	public virtual Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default)
	{
		return Task.FromResult(true);
	}

	#region Private fields

	private bool isElevationConsentRequired;

	#endregion
}
