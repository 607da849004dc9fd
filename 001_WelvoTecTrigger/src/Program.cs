/*
 * Parses the command line, sets up logging and runs a trigger server until a given parent process
 * exits. RunAsync fixes the UI culture, hooks unhandled exceptions and invokes the root command,
 * whose action builds the logger factory and calls RunServiceAsync. That method starts the server,
 * sends its port and token to the parent, then waits for the parent's exit before shutting the
 * server down. The shared logger fields are set inside the command action and disposed on the way
 * out, including when an unhandled exception terminates the process.
 */
using System.CommandLine;
using System.Diagnostics;
using System.Windows;
using ActiproSoftware.Windows.Controls;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Trigger;
using Nito.AsyncEx;
using Serilog.Events;

namespace WelvoTec.Trigger;

class Program
{
    /// <summary>
    /// Both stay null until the command action runs, so code that can run earlier must use
    /// null-conditional calls.
    /// </summary>
    ILoggerFactory? loggerFactory;
    ILogger<Program>? logger;

    public async Task<int> RunAsync(string[] args)
    {
        ArgumentNullException.ThrowIfNull(args);

        Licenses.SetActiproLicense();

        // Hooked before parsing so that failures anywhere in the run reach the global handler.
        AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

        var culture = System.Globalization.CultureInfo.GetCultureInfo("en-US");

        // Setting both the thread default and the current thread keeps new threads and this one on
        // the same UI culture.
        System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;
        System.Globalization.CultureInfo.CurrentUICulture = culture;

        ProfilerAssemblies.EnableResolving();

        try
        {
            return await InvokeRootCommandAsync(args);
        }
        finally
        {
            // Runs even when the command throws, so buffered log events are written before the
            // process ends.
            DisposeLogger();
        }
    }

    void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
        GlobalExceptionHandler.HandleWPFException(Strings.ApplicationTitle, Strings.UnhandledExceptionErrorMessage, e);

        // A terminating exception ends the process without reaching the finally block in RunAsync,
        // so disposal is done here instead.
        if (e.IsTerminating)
        {
            DisposeLogger();
        }
    }

    /// <summary>
    /// Flush the log file before exit.
    /// </summary>
    /// <remarks>
    /// <see href="https://github.com/serilog/serilog/issues/964"/>
    /// </remarks>
    void DisposeLogger()
    {
        (loggerFactory as IDisposable)?.Dispose();
        // Clearing the fields makes a second call a no-op, since the handler and the finally block
        // can both call it.
        loggerFactory = null;
        logger = null;
    }

    void ShowError(string message)
    {
        ThemedMessageBox.Show(message, Strings.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Error);
    }

    async Task<int> InvokeRootCommandAsync(string[] args)
    {
        var rootCommand = CreateRootCommand();

        // Error text from the command line library is captured here so it can be logged and shown
        // in a message box.
        using var errorWriter = new StringWriter();

        var exitCode = await rootCommand.Parse(args).InvokeAsync(new() { Error = errorWriter });

        if (exitCode != ExitCodes.Success)
        {
            var errorOutput = errorWriter.ToString().Trim();

            // After a parse failure the logger is still null, so only failures after the action
            // started are logged.
            logger?.LogError(
                "Trigger process returned exit code {ExitCode}. Error written to console: {ErrorOutput}",
                exitCode,
                errorOutput);

            // A nonzero code with no error text shows no message box.
            if (!string.IsNullOrEmpty(errorOutput))
            {
                ShowError(errorOutput);
            }
        }

        return exitCode;
    }

    RootCommand CreateRootCommand()
    {
        var parentProcessIdOption = new Option<int>("--parent-process-id")
        {
            Description = Strings.ParentProcessIdDescription,
            Required = true,
        };

        var parentPortOption = new Option<int>("--parent-port")
        {
            Description = Strings.ParentPortDescription,
            Required = true,
        };

        var parentAuthorizationTokenOption = new Option<string>("--parent-authorization-token")
        {
            Description = Strings.ParentAuthorizationTokenDescription,
            Required = true,
        };

        var sendErrorReportsOption = new Option<bool>("--send-error-reports")
        {
            Description = Strings.SendErrorReportsDescription,
        };

        var rootCommand = new RootCommand(Strings.ApplicationTitle)
        {
            parentProcessIdOption,
            parentPortOption,
            parentAuthorizationTokenOption,
            sendErrorReportsOption,
        };

        // The action runs only after parsing succeeds, so the three required options have values;
        // a missing --send-error-reports gives false.
        rootCommand.SetAction(parseResult => OnValidCommandLineAsync(
            parseResult.GetRequiredValue(parentProcessIdOption),
            parseResult.GetRequiredValue(parentPortOption),
            parseResult.GetRequiredValue(parentAuthorizationTokenOption),
            parseResult.GetValue(sendErrorReportsOption)));

        return rootCommand;
    }

    async Task<int> OnValidCommandLineAsync(int parentProcessId, int parentPort, string parentAuthorizationToken, bool sendErrorReports)
    {
        loggerFactory = new LoggerFactoryBuilder()
        {
            SendErrorReport = ev => sendErrorReports
        }.CreateLoggerFactory();

        logger = loggerFactory.CreateLogger<Program>();

        try
        {
            return await RunServiceAsync(loggerFactory, parentProcessId, parentPort, parentAuthorizationToken);
        }
        catch (Exception ex)
        {
            logger.LogCritical(ex, "Unhandled exception.");

            // Rethrown after logging so the failure still reaches the caller.
            throw;
        }
    }

    async Task<int> RunServiceAsync(ILoggerFactory loggerFactory, int parentProcessId, int parentPort, string parentAuthorizationToken)
    {
        // If no process has this id, the call throws and the exception is logged as critical by
        // the caller.
        using var parentProcess = Process.GetProcessById(parentProcessId);

        var shutdownEvent = new AsyncManualResetEvent();

        parentProcess.Exited += (s, e) => shutdownEvent.Set();
        // The handler and event raising are set up before the HasExited check, so an exit either
        // shows up in that check or sets the event later.
        parentProcess.EnableRaisingEvents = true;

        if (parentProcess.HasExited)
        {
            // Returns before any server is started, because there is no parent to serve.
            return ExitCodes.Success;
        }

        var triggerProcessService = new TriggerProcessService(
            loggerFactory.CreateLogger<TriggerProcessService>());

        var triggerProcessServer = new TriggerProcessServer(
            triggerProcessService,
            loggerFactory.CreateLogger<TriggerProcessServer>());

        // Started before notifying, so BoundPort holds the real port sent to the parent.
        triggerProcessServer.Start();

        try
        {
            var parentClient = new TriggerParentClient(parentPort, parentAuthorizationToken);

            // The parent client lives only for the notification and is not kept while waiting.
            await using (parentClient)
            {
                await parentClient.NotifyTriggerReadyAsync(triggerProcessServer.BoundPort, triggerProcessServer.AuthorizationToken);
            }

            // A manual-reset event stays set, so an exit that happens before this wait still
            // releases it.
            await shutdownEvent.WaitAsync();
        }
        finally
        {
            // Also runs if the notification throws, so the server is never left running.
            await triggerProcessServer.ShutdownAsync();
        }

        return ExitCodes.Success;
    }
}
