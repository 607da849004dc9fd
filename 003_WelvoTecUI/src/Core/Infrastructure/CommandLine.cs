/*
 * Parses process arguments with System.CommandLine into an immutable args object: an optional
 * existing file, an optional existing --config file, a --session string and a
 * --session-configurator flag. The root command's action runs only for a valid command line and
 * stores the values in Result, so Result stays null after parse errors or help output. All text
 * the parser writes is captured and shown in one message box, marked as an error when anything
 * went to the error writer.
 */
using System.CommandLine;
using System.IO;
using System.Windows;
using ActiproSoftware.Windows.Controls;

namespace WelvoTec.UI.Core.Infrastructure;

internal class CommandLineArgs : ICommandLineArgs
{
    /// <summary>
    /// The parameterless constructor leaves every value null or false.
    /// </summary>
    public CommandLineArgs()
    {
    }

    public CommandLineArgs(FileInfo? databaseFile, FileInfo? configurationFile, string? sessionOptionsKey, bool showSessionConfigurator)
    {
        DatabaseFile = databaseFile;
        ConfigurationFile = configurationFile;
        SessionOptionsKey = sessionOptionsKey;
        ShowSessionConfigurator = showSessionConfigurator;
    }

    public FileInfo? DatabaseFile { get; }

    public FileInfo? ConfigurationFile { get; }

    public string? SessionOptionsKey { get; }

    public bool ShowSessionConfigurator { get; }
}

internal class CommandLineParser
{
    private readonly Argument<FileInfo?> fileArgument;
    private readonly Option<FileInfo?> configOption;
    private readonly Option<string?> sessionOption;
    private readonly Option<bool> showSessionConfiguratorOption;
    private readonly RootCommand rootCommand;

    public CommandLineParser()
    {
        // ZeroOrOne lets the file be omitted, and AcceptExistingOnly turns a path to a missing
        // file into a parse error.
        fileArgument = new Argument<FileInfo?>("file")
        {
            Arity = ArgumentArity.ZeroOrOne,
            Description = Strings.FileCommandLineDescription
        }
        .AcceptExistingOnly();

        configOption = new Option<FileInfo?>("--config")
        {
            Description = Strings.ConfigCommandLineDescription
        }
        .AcceptExistingOnly();

        sessionOption = new Option<string?>("--session")
        {
            Description = Strings.SessionCommandLineDescription
        };

        showSessionConfiguratorOption = new Option<bool>("--session-configurator")
        {
            Description = Strings.ShowSessionConfiguratorCommandLineDescription
        };

        rootCommand = new RootCommand(Strings.ApplicationTitle)
        {
            fileArgument,
            configOption,
            sessionOption,
            showSessionConfiguratorOption
        };

        rootCommand.SetAction(OnValidCommandLine);
    }

    /// <summary>
    /// Set only by OnValidCommandLine while Parse runs.
    /// </summary>
    public CommandLineArgs? Result { get; private set; }

    private void OnValidCommandLine(ParseResult parseResult)
    {
        Result = new CommandLineArgs(
            parseResult.GetValue(fileArgument),
            parseResult.GetValue(configOption),
            parseResult.GetValue(sessionOption),
            parseResult.GetValue(showSessionConfiguratorOption));
    }

    public int Parse(string[] args)
    {
        ArgumentNullException.ThrowIfNull(args);

        // Cleared first so that a result from an earlier Parse call cannot survive a failed one.
        Result = null;

        using var outputWriter = new StringWriter();
        using var errorWriter = new StringWriter();
        var executionResult = rootCommand.Parse(args).Invoke(new InvocationConfiguration
        {
            Output = outputWriter,
            Error = errorWriter
        });

        var output = outputWriter.ToString();
        var errorOutput = errorWriter.ToString();
        // Error text comes first, and trimming means whitespace-only output shows no box.
        var message = (errorOutput + output).Trim();

        if (message.Length > 0)
        {
            ThemedMessageBox.Show(
                message,
                Strings.ApplicationTitle,
                MessageBoxButton.OK,
                string.IsNullOrWhiteSpace(errorOutput) ? MessageBoxImage.Information : MessageBoxImage.Error);
        }

        // The invocation's exit code is returned unchanged, and callers read Result for the parsed
        // values.
        return executionResult;
    }
}
