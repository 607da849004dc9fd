using System.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using FluentValidation;
using FluentValidation.Results;

using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.AspNetCore;

/// <summary>
/// Represents the ASP.NET Core profiling session form.
/// </summary>
internal partial class AspNetCoreSessionForm : ProcessSessionForm, IAspNetCoreSessionForm
{
	private readonly IAspNetCoreSessionFormSettings formSettings;
	private readonly IValidator<IAspNetCoreSessionForm> validator;
	private readonly IFilePickerService filePickerService;
	private readonly IDirectoryPickerService directoryPickerService;
	/// <summary>
	/// Entries are separated by semicolons; the same string seeds both the field and the recent
	/// list.
	/// </summary>
	private const string DefaultApplicationUrls = "https://localhost:7000;http://localhost:5000";
	private const string DefaultBrowserUrl = "https://localhost:7000";
	[ObservableProperty]
	private string executablePath = string.Empty;
	[ObservableProperty]
	private string arguments = string.Empty;
	[ObservableProperty]
	private string workingDirectory = string.Empty;
	[ObservableProperty]
	private string environment = AspNetCoreEnvironments.Development;
	[ObservableProperty]
	private string applicationUrls = DefaultApplicationUrls;

	public AspNetCoreSessionForm(ISessionFormDependencies baseDependencies, IProcessSessionFormDependencies processDependencies,
			IAspNetCoreSessionFormSettings formSettings, IValidator<IAspNetCoreSessionForm> validator, IFilePickerService filePickerService,
			IDirectoryPickerService directoryPickerService, IWebOptionsViewModel webOptions)
		: base("AspNetCore", baseDependencies, processDependencies, formSettings, SessionFormFlags.None)
	{
		this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
		this.validator = validator ?? throw new ArgumentNullException(nameof(validator));
		this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
		this.directoryPickerService = directoryPickerService ?? throw new ArgumentNullException(nameof(directoryPickerService));
		WebOptions = webOptions ?? throw new ArgumentNullException(nameof(webOptions));

		// Supply default values when initializing for the first time
		if (formSettings.RecentEnvironments.Count == 0)
		{
			formSettings.RecentEnvironments.AddRange(AspNetCoreEnvironments.GetDefaultEnvironments());
		}
		if (formSettings.RecentApplicationUrls.Count == 0)
		{
			formSettings.RecentApplicationUrls.Add(DefaultApplicationUrls);
		}

		RecentExecutablePaths = new ReadOnlyObservableCollection<string>(formSettings.RecentExecutablePaths);
		RecentArguments = new ReadOnlyObservableCollection<string>(formSettings.RecentArguments);
		RecentWorkingDirectories = new ReadOnlyObservableCollection<string>(formSettings.RecentWorkingDirectories);

		RecentEnvironments = new ReadOnlyObservableCollection<string>(formSettings.RecentEnvironments);
		RecentApplicationUrls = new ReadOnlyObservableCollection<string>(formSettings.RecentApplicationUrls);

		// Initialize browser data for the first time
		webOptions.Settings = formSettings;
		// The browser URL is given its own default because an empty value here would not point at
		// the application.
		webOptions.BrowserUrl = DefaultBrowserUrl; // Use the default, which is different than an empty app URL
		// The browser URL choices are filled from the default application URLs and any saved
		// browser URLs before the form is shown.
		RefreshBrowserUrls();
	}

	/// <inheritdoc />
	public IWebOptionsViewModel WebOptions { get; }

	/// <summary>
	/// Gets the most recently used executable paths.
	/// </summary>
	public IReadOnlyList<string> RecentExecutablePaths { get; }

	/// <summary>
	/// Gets the most recently used application arguments.
	/// </summary>
	public IReadOnlyList<string> RecentArguments { get; }

	/// <summary>
	/// Gets the most recently used working directories.
	/// </summary>
	public IReadOnlyList<string> RecentWorkingDirectories { get; }

	/// <summary>
	/// Gets the most recently used environments.
	/// </summary>
	public IReadOnlyList<string> RecentEnvironments { get; }

	/// <summary>
	/// Gets the most recently used application URLs.
	/// </summary>
	public IReadOnlyList<string> RecentApplicationUrls { get; }

	/// <inheritdoc />
	public override string Name => Strings.AspNetCoreSessionFormName;

	/// <inheritdoc />
	public override ResourceKey LargeIcon => SessionConfiguratorResourceKeys.AspNetCoreSessionLargeIcon;

	/// <inheritdoc />
	public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		return sessionOptions is AspNetCoreSessionOptions;
	}

	/// <inheritdoc />
	public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		// The cast throws for any other options type; callers are expected to check
		// CanLoadSessionOptions first.
		AspNetCoreSessionOptions options = (AspNetCoreSessionOptions)sessionOptions;
		base.LoadSessionOptions(sessionOptions);
		// The generated setter runs OnExecutablePathChanged, which may replace WorkingDirectory,
		// so the loaded directory is applied after it.
		ExecutablePath = options.ExecutablePath ?? string.Empty;
		Arguments = options.Arguments ?? string.Empty;
		WorkingDirectory = options.WorkingDirectory ?? string.Empty;
		Environment = options.Environment ?? string.Empty;
		// This triggers RefreshBrowserUrls, so the browser URL list matches the loaded URLs before
		// the browser URL itself is set.
		ApplicationUrls = options.ApplicationUrls ?? string.Empty;
		WebOptions.BrowserUrl = options.BrowserUrl ?? string.Empty;
		// An unknown or null browser name clears the selection instead of keeping the previous
		// one.
		WebOptions.BrowserSelector.SelectOrClear(options.CanonicalBrowserName);
	}

	/// <inheritdoc />
	public override ValidationResult Validate()
	{
		return validator.Validate(this);
	}

	/// <inheritdoc />
	protected override ProfilerSessionOptions CreateSessionOptions()
	{
		return new AspNetCoreSessionOptions();
	}

	/// <inheritdoc />
	protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		AspNetCoreSessionOptions options = (AspNetCoreSessionOptions)sessionOptions;
		base.FillSessionOptions(sessionOptions);
		options.ExecutablePath = SessionFormHelper.WhiteSpaceToNull(ExecutablePath);
		options.Arguments = SessionFormHelper.WhiteSpaceToNull(Arguments);
		options.WorkingDirectory = SessionFormHelper.WhiteSpaceToNull(WorkingDirectory);
		options.Environment = SessionFormHelper.WhiteSpaceToNull(Environment);
		options.ApplicationUrls = SessionFormHelper.WhiteSpaceToNull(ApplicationUrls);
		options.BrowserUrl = SessionFormHelper.WhiteSpaceToNull(WebOptions.BrowserUrl);
		// No selected browser is stored as null.
		options.CanonicalBrowserName = WebOptions.BrowserSelector.SelectedItem?.CanonicalName;
	}

	/// <inheritdoc />
	public override void SaveSettings()
	{
		base.SaveSettings();
		SessionFormHelper.AddRecent(ExecutablePath, formSettings.RecentExecutablePaths);
		SessionFormHelper.AddRecent(Arguments, formSettings.RecentArguments);
		SessionFormHelper.AddRecent(WorkingDirectory, formSettings.RecentWorkingDirectories);
		SessionFormHelper.AddRecent(Environment, formSettings.RecentEnvironments);
		SessionFormHelper.AddRecent(ApplicationUrls, formSettings.RecentApplicationUrls);
		SessionFormHelper.AddRecent(WebOptions.BrowserUrl, formSettings.RecentBrowserUrls);
		// The browser URL list is rebuilt so the URL just saved shows up among the recent entries.
		RefreshBrowserUrls();
	}

	/// <summary>
	/// Asynchronously selects an executable path from the file system.
	/// </summary>
	/// <returns>
	/// A task that represents the asynchronous operation of selecting an executable path from the file system.
	/// </returns>
	[RelayCommand]
	private async Task SelectExecutablePathAsync()
	{
		// The cancellation token is left at its default here.
		string? path = await filePickerService.SelectExistingFileAsync(Strings.Executables + "|*.exe", ExecutablePath);
		if (path != null)
		{
			ExecutablePath = path;
		}
	}

	/// <summary>
	/// Asynchronously selects a working directory from the file system.
	/// </summary>
	/// <returns>
	/// A task that represents the asynchronous operation of selecting a working directory from the file system.
	/// </returns>
	[RelayCommand]
	private async Task SelectWorkingDirectoryAsync()
	{
		string? path = await directoryPickerService.SelectDirectoryAsync(WorkingDirectory);
		if (path != null)
		{
			WorkingDirectory = path;
		}
	}

	/// <summary>
	/// Executes logic when the executable path changes.
	/// </summary>
	/// <param name="value">
	/// The new executable path.
	/// </param>
	partial void OnExecutablePathChanged(string value)
	{
		// The guess depends on the "wwwroot" folder name; a null or blank result keeps the current
		// directory.
		string? newPath = AspNetCoreHelper.GuessWorkingDirectory(value, "wwwroot");
		if (!string.IsNullOrWhiteSpace(newPath))
		{
			WorkingDirectory = newPath;
		}
	}

	/// <summary>
	/// Executes logic when the application URLs change.
	/// </summary>
	/// <param name="value">
	/// The new application URLs.
	/// </param>
	partial void OnApplicationUrlsChanged(string value)
	{
		RefreshBrowserUrls();
	}

	/// <summary>
	/// Refreshes the browser URLs.
	/// </summary>
	private void RefreshBrowserUrls()
	{
		// The base URLs are derived from the semicolon-separated ApplicationUrls text and feed
		// both the validation list and the choices below.
		string[] validBaseUrls = AspNetCoreHelper.GetActualApplicationUrls(ApplicationUrls);
		WebOptions.ValidBaseUrls.Reset(validBaseUrls);
		// Notifications are deferred so the Clear and the two AddRange calls reach bound views as
		// one change, not as an empty list first.
		using (WebOptions.BrowserUrls.DeferNotifications())
		{
			WebOptions.BrowserUrls.Clear();
			WebOptions.BrowserUrls.AddRange(BrowserUrlModel.Create(Strings.ApplicationUrls, validBaseUrls));
			IEnumerable<IBrowserUrlModel> recentBrowserUrls = BrowserUrlModel.CreateRecent(formSettings.RecentBrowserUrls);
			WebOptions.BrowserUrls.AddRange(recentBrowserUrls);
		}
	}

	/// <inheritdoc />
	public override async Task<bool> ConfirmSessionStartAsync(CancellationToken cancellationToken = default)
	{
		// The web options are only asked to confirm when the base check passes; either one can
		// stop the session from starting.
		bool startParent = await base.ConfirmSessionStartAsync(cancellationToken);
		if (startParent)
		{
			startParent = await WebOptions.ConfirmSessionStartAsync(cancellationToken);
		}
		return startParent;
	}
}
