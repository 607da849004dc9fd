using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using FluentValidation;
using FluentValidation.Results;

using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.Executable;

/// <summary>
/// Represents the .NET executable profiling session form.
/// </summary>
internal class ExecutableSessionForm : ProcessSessionForm, IExecutableSessionForm
{
	private readonly IExecutableSessionFormSettings formSettings;
	private readonly IValidator<IExecutableSessionForm> validator;
	private readonly IFilePickerService filePickerService;
	private readonly IDirectoryPickerService directoryPickerService;
	private string executablePath = string.Empty;
	private string arguments = string.Empty;
	private string workingDirectory = string.Empty;

	public ExecutableSessionForm(ISessionFormDependencies baseDependencies, IProcessSessionFormDependencies processDependencies,
			IExecutableSessionFormSettings formSettings, IValidator<IExecutableSessionForm> validator, IFilePickerService filePickerService,
			IDirectoryPickerService directoryPickerService)
		: base("Executable", baseDependencies, processDependencies, formSettings, SessionFormFlags.None)
	{
		// Null dependencies fail here at construction rather than later when a command runs or
		// settings are saved.
		this.formSettings = formSettings ?? throw new ArgumentNullException(nameof(formSettings));
		this.validator = validator ?? throw new ArgumentNullException(nameof(validator));
		this.filePickerService = filePickerService ?? throw new ArgumentNullException(nameof(filePickerService));
		this.directoryPickerService = directoryPickerService ?? throw new ArgumentNullException(nameof(directoryPickerService));
		// The recent lists wrap the settings collections, so entries added by SaveSettings show up
		// in the form without rebuilding these views.
		RecentExecutablePaths = new ReadOnlyObservableCollection<string>(formSettings.RecentExecutablePaths);
		RecentArguments = new ReadOnlyObservableCollection<string>(formSettings.RecentArguments);
		RecentWorkingDirectories = new ReadOnlyObservableCollection<string>(formSettings.RecentWorkingDirectories);
		SelectExecutablePathCommand = CommandHelper.CreateCommand(SelectExecutablePathAsync);
		SelectWorkingDirectoryCommand = CommandHelper.CreateCommand(SelectWorkingDirectoryAsync);
	}

	/// <summary>
	/// Gets the most recently used executable paths.
	/// </summary>
	public IReadOnlyList<string> RecentExecutablePaths { get; }

	/// <summary>
	/// Gets the most recently used arguments.
	/// </summary>
	public IReadOnlyList<string> RecentArguments { get; }

	/// <summary>
	/// Gets the most recently used working directories.
	/// </summary>
	public IReadOnlyList<string> RecentWorkingDirectories { get; }

	/// <summary>
	/// Gets the command that selects an executable path from the file system.
	/// </summary>
	public ICommand SelectExecutablePathCommand { get; }

	/// <summary>
	/// Gets the command that selects a working directory from the file system.
	/// </summary>
	public ICommand SelectWorkingDirectoryCommand { get; }

	/// <inheritdoc />
	public override string Name => Strings.ExecutableSessionFormName;

	/// <inheritdoc />
	public override ResourceKey LargeIcon => SessionConfiguratorResourceKeys.ExecutableSessionLargeIcon;

	/// <inheritdoc />
	public override bool CanLoadSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		return sessionOptions is ExecutableSessionOptions;
	}

	/// <inheritdoc />
	public override void LoadSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		// The cast throws for any other options type; callers are expected to check
		// CanLoadSessionOptions first.
		ExecutableSessionOptions options = (ExecutableSessionOptions)sessionOptions;
		// Base options load before the local fields, and missing values become empty strings so
		// bound text never holds null.
		base.LoadSessionOptions(sessionOptions);
		// Setting ExecutablePath also overwrites WorkingDirectory, so WorkingDirectory has to be
		// assigned after it to keep the loaded value.
		ExecutablePath = options.ExecutablePath ?? string.Empty;
		Arguments = options.Arguments ?? string.Empty;
		WorkingDirectory = options.WorkingDirectory ?? string.Empty;
	}

	/// <inheritdoc />
	public override ValidationResult Validate()
	{
		return validator.Validate(this);
	}

	/// <inheritdoc />
	protected override ProfilerSessionOptions CreateSessionOptions()
	{
		return new ExecutableSessionOptions();
	}

	/// <inheritdoc />
	protected override void FillSessionOptions(ProfilerSessionOptions sessionOptions)
	{
		ArgumentNullException.ThrowIfNull(sessionOptions);
		ExecutableSessionOptions options = (ExecutableSessionOptions)sessionOptions;
		base.FillSessionOptions(sessionOptions);
		// Blank or whitespace-only entries are stored as null, the same way a missing value
		// arrives on load.
		options.ExecutablePath = SessionFormHelper.WhiteSpaceToNull(ExecutablePath);
		options.Arguments = SessionFormHelper.WhiteSpaceToNull(Arguments);
		options.WorkingDirectory = SessionFormHelper.WhiteSpaceToNull(WorkingDirectory);
	}

	/// <inheritdoc />
	public override void SaveSettings()
	{
		base.SaveSettings();
		// The three fields are recorded on every save, whether or not they changed.
		SessionFormHelper.AddRecent(ExecutablePath, formSettings.RecentExecutablePaths);
		SessionFormHelper.AddRecent(Arguments, formSettings.RecentArguments);
		SessionFormHelper.AddRecent(WorkingDirectory, formSettings.RecentWorkingDirectories);
	}

	/// <summary>
	/// Gets or sets the path of the executable file.
	/// </summary>
	public string ExecutablePath
	{
		get => executablePath;
		set
		{
			// The working directory is only derived when the path actually changes, so setting the
			// same path again leaves a hand-edited directory alone.
			if (SetProperty(ref executablePath, value))
			{
				string? newPath = null;

				try
				{
					// Return the directory information for the specified path string.
					newPath = Path.GetDirectoryName(value);
				}
				catch
				{
					// Do nothing.
				}

				// Null or empty results, such as for a root path or a bare file name, keep the
				// current working directory. For example "C:\App\run.exe" gives "C:\App".
				if (!string.IsNullOrWhiteSpace(newPath))
				{
					WorkingDirectory = newPath;
				}
			}
		}
	}

	/// <summary>
	/// Gets or sets the command-line arguments used when launching the executable.
	/// </summary>
	public string Arguments
	{
		get => arguments;
		set => SetProperty(ref arguments, value);
	}

	/// <summary>
	/// Gets or sets the working directory used when launching the executable.
	/// </summary>
	public string WorkingDirectory
	{
		get => workingDirectory;
		set => SetProperty(ref workingDirectory, value);
	}

	/// <summary>
	/// Asynchronously selects an executable path from the file system.
	/// </summary>
	/// <returns>
	/// A task that represents the asynchronous operation of selecting an executable path from the file system.
	/// </returns>
	private async Task SelectExecutablePathAsync()
	{
		// Only .exe files are offered, which matches the extension rule in the validator; the
		// current path is passed as the starting point.
		string? path = await filePickerService.SelectExistingFileAsync(Strings.Executables + "|*.exe", ExecutablePath, default);
		// A null result means the picker was cancelled, and the current path is kept.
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
	private async Task SelectWorkingDirectoryAsync()
	{
		// A null result means the picker was cancelled, and the current directory is kept.
		string? path = await directoryPickerService.SelectDirectoryAsync(WorkingDirectory);
		if (path != null)
		{
			WorkingDirectory = path;
		}
	}
}
