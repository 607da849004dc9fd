using System.IO;

namespace WelvoTec.UI.Core.Infrastructure;

/// <summary>
/// Available command line arguments that can be passed to the program.
/// </summary>
internal interface ICommandLineArgs
{
    /// <summary>
    /// Database file to open on start.
    /// </summary>
    FileInfo? DatabaseFile { get; }

    /// <summary>
    /// Configuration file to open on start.
    /// </summary>
    FileInfo? ConfigurationFile { get; }

    /// <summary>
    /// Stores profiler session settings.
    /// </summary>
    string SessionOptionsKey { get; }

    /// <summary>
    /// Show session configurator dialog on start if true; otherwise, starts the session
    /// immediately with the default or provided configuration.
    /// </summary>
    bool ShowSessionConfigurator { get; }
}
