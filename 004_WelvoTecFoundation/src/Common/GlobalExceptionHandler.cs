/*
 * Reports an unhandled exception in two steps. First the exception is logged at critical level
 * through a freshly built logger factory whose error-report filter always passes. Then the message
 * is shown in a topmost modal error dialog on the application's UI thread.
 */
using System.Windows;
using ActiproSoftware.Windows.Controls;
using Microsoft.Extensions.Logging;

namespace WelvoTec.Foundation.Common;

public static class GlobalExceptionHandler
{
    public static void HandleWPFException(string title, string message, UnhandledExceptionEventArgs args)
    {
        ArgumentNullException.ThrowIfNull(title);
        ArgumentNullException.ThrowIfNull(message);
        ArgumentNullException.ThrowIfNull(args);
        // Only Exception instances are logged; any other thrown object skips logging but still
        // shows the dialog.
        if (args.ExceptionObject is Exception exception)
        {
            LogException(exception, sendErrorReport: true);
        }

        var dispatcher = Application.Current.Dispatcher;
        // Invoke runs the dialog on the UI thread and blocks the calling thread until the user
        // closes it.
        dispatcher.Invoke(
            () =>
            {
                var prompt = new UserPromptControl
                {
                    Content = message,
                    StandardButtons = UserPromptStandardButtons.OK,
                    StandardStatusImage = UserPromptStandardImage.Error,
                    MaxWidth = 400
                };
                _ = UserPromptWindow.ShowDialog(prompt, title, owner: null, prepareWindowHandler: w => w.Topmost = true);
            });
    }

    static void LogException(Exception exception, bool sendErrorReport)
    {
        var loggerFactoryBuilder = new LoggerFactoryBuilder
        {
            SendErrorReport = _ => sendErrorReport
        };
        // Disposing the factory at method end also disposes its logger, so the critical entry is
        // written out before control returns to show the dialog.
        using var loggerFactory = loggerFactoryBuilder.CreateLoggerFactory();
        var logger = loggerFactory.CreateLogger(typeof(GlobalExceptionHandler));

        logger.LogCritical(exception, "Unhandled exception.");
    }

}
