// Stand-in for Sentry.Serilog's WriteTo.Sentry extension (package not served).
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;

namespace Serilog;

public static class SentrySinkExtensions
{
    /// <summary>
    /// Adds the Sentry sink; unless the options say otherwise, the SDK is initialized with them
    /// first.
    /// </summary>
    public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration, Action<SentrySerilogOptions> configureOptions)
    {
        ArgumentNullException.ThrowIfNull(loggerConfiguration);
        ArgumentNullException.ThrowIfNull(configureOptions);

        var options = new SentrySerilogOptions();
        configureOptions(options);
        if (options.InitializeSdk)
        {
            SentrySdk.Init(options);
        }

        return loggerConfiguration.Sink(new SentrySink());
    }
}
