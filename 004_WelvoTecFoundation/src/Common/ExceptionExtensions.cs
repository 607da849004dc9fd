namespace WelvoTec.Foundation.Common;

public static class ExceptionExtensions
{
    /// <summary>
    /// Key in Exception.Data; only the value false turns remote logging off.
    /// </summary>
    const string RemoteLoggingKey = "WelvoTec_RemoteLogging";

    /// <summary>
    /// Disables remote logging if a condition is met. Useful for exceptions that are sensitive to logging, like an ObjectDisposedException.
    /// </summary>
    public static T DisableRemoteLoggingIf<T>(this T exception, bool condition) where T : Exception
    {
        ArgumentNullException.ThrowIfNull(exception);

        if (condition)
        {
            DisableRemoteLogging(exception);
        }

        return exception;
    }

    /// <summary>
    /// Disables remote logging. Useful for exceptions that are sensitive to logging, like an ObjectDisposedException.
    /// </summary>
    public static T DisableRemoteLogging<T>(this T exception) where T : Exception
    {
        ArgumentNullException.ThrowIfNull(exception);

        // Stored in Data so the flag travels with the exception to wherever it is logged.
        exception.Data[RemoteLoggingKey] = false;

        return exception;
    }

    public static bool IsRemoteLoggingEnabled(this Exception exception)
    {
        ArgumentNullException.ThrowIfNull(exception);

        // A missing key or a non-bool value counts as enabled, so exceptions are reported unless
        // marked.
        return (exception.Data[RemoteLoggingKey] as bool?) ?? true;
    }
}
