namespace WelvoTec.Foundation.Hosting.Rpc;

/// <summary>
/// Wire enum. The numbers are fixed by the proto definition and run in order of increasing
/// severity, so comparisons by value depend on that order. None, at 6, is the highest value and
/// disables output.
/// </summary>
internal enum LogLevel
{
    /// <summary>
    /// Logs that contain the most detailed messages. These messages may contain sensitive app data.
    /// These messages are disabled by default and should never be enabled in a production environment.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_TRACE")]
    Trace = 0,
    /// <summary>
    /// Logs that are used for interactive investigation during development.
    /// These logs should primarily contain information useful for debugging and have no long-term value.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_DEBUG")]
    Debug = 1,
    /// <summary>
    /// Logs that track the general flow of the application.
    /// These logs should have long-term value.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_INFORMATION")]
    Information = 2,
    /// <summary>
    /// Logs that highlight an abnormal or unexpected event in the application flow,
    /// but do not otherwise cause the application execution to stop.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_WARNING")]
    Warning = 3,
    /// <summary>
    /// Logs that highlight when the current flow of execution is stopped due to a failure.
    /// These should indicate a failure in the current activity, not an application-wide failure.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_ERROR")]
    Error = 4,
    /// <summary>
    /// Logs that describe an unrecoverable application or system crash, or a catastrophic failure that requires immediate attention.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_CRITICAL")]
    Critical = 5,
    /// <summary>
    /// Not used for writing log messages.
    /// Specifies that a logging category should not write any messages.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("LOG_LEVEL_NONE")]
    None = 6,
}
