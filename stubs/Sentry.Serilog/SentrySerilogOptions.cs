// Stand-in for Sentry.Serilog's SentrySerilogOptions (package not served).
namespace Sentry.Serilog;

/// <summary>
/// Options of the Sentry sink: the Sentry options, and whether the sink initializes the SDK with
/// them or leaves that to the application.
/// </summary>
public class SentrySerilogOptions : SentryOptions
{
    public bool InitializeSdk { get; set; } = true;
}
