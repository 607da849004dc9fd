using System.Diagnostics;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// Represents a session that profiles an executable.
/// </summary>
public class ExecutableSession : ProcessSession
{
    /// <param name="options">
    /// An object that contains the initial session options.
    /// </param>
    public ExecutableSession(ExecutableSessionOptions options) : base(options)
    {
        ArgumentNullException.ThrowIfNull(options);

        // Unlike AspNetCoreSession, a null path here throws ArgumentException rather than
        // ArgumentNullException.
        ExecutablePath = options.ExecutablePath
                         ?? throw new ArgumentException($"{nameof(options.ExecutablePath)} is null.",
                             nameof(options));
        Arguments = options.Arguments;
        WorkingDirectory = options.WorkingDirectory;
    }

    /// <summary>
    /// Gets the full file name of the executable whose output shall be profiled.
    /// </summary>
    public string ExecutablePath { get; }

    /// <summary>
    /// Gets the command line arguments for the session process start.
    /// </summary>
    public string? Arguments { get; }

    /// <summary>
    /// Gets the working directory for the session process start.
    /// </summary>
    public string? WorkingDirectory { get; }

    /// <inheritdoc />
    protected override async Task ValidateOptionsAsync(CancellationToken cancellationToken)
    {
        await base.ValidateOptionsAsync(cancellationToken).ConfigureAwait(false);

        if (!File.Exists(ExecutablePath))
        {
            Notify(string.Format(Strings.ExecutableFileNotFound, ExecutablePath), Common.NotificationType.Error);
            throw new InvalidOperationException("The executable file was not found.");
        }

        if (!string.IsNullOrEmpty(WorkingDirectory) && !Directory.Exists(WorkingDirectory))
        {
            Notify(string.Format(Strings.WorkingDirectoryNotFound, WorkingDirectory), Common.NotificationType.Error);
            throw new InvalidOperationException("The working directory was not found.");
        }
    }

    /// <inheritdoc />
    protected override Task PrepareStartInfoAsync(ProcessStartInfo startInfo, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(startInfo);

        startInfo.FileName = ExecutablePath;

        if (!string.IsNullOrEmpty(WorkingDirectory))
        {
            startInfo.WorkingDirectory = WorkingDirectory;
        }

        if (!string.IsNullOrEmpty(Arguments))
        {
            startInfo.Arguments = Arguments;
        }

        // Shell execute is turned off, which is required for custom environment variables and
        // stream redirection on ProcessStartInfo.
        startInfo.UseShellExecute = false;
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    protected override async Task<bool> IsProfilingEnabledAsync(IRuntimeInfo runtime, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(runtime);

        // When running `dotnet.exe run`, the profiled app is compiled and run in a child process, which creates a Session
        // instead - in such cases no profiled session should be created for dotnet.exe.
        if (Path.GetFileName(runtime.ExecutablePath).Equals("dotnet.exe", StringComparison.OrdinalIgnoreCase)
            && runtime.CommandLineArguments.Count > 1
            && runtime.CommandLineArguments[1] == "run")
        {
            return false;
        }

        return await base.IsProfilingEnabledAsync(runtime, cancellationToken).ConfigureAwait(false);
    }
}
