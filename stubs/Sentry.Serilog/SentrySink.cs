// Stand-in for Sentry.Serilog's sink (package not served): hands Serilog events on to the Sentry SDK.
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog;

/// <summary>
/// Sends events of level Error and above to Sentry as events, and keeps lower events from
/// Information up as breadcrumbs that go with the next event.
/// </summary>
internal sealed class SentrySink : ILogEventSink
{
    public void Emit(LogEvent logEvent)
    {
        ArgumentNullException.ThrowIfNull(logEvent);

        string message = logEvent.RenderMessage();
        if (logEvent.Level >= LogEventLevel.Error)
        {
            var sentryEvent = new SentryEvent(logEvent.Exception)
            {
                Level = logEvent.Level == LogEventLevel.Fatal ? SentryLevel.Fatal : SentryLevel.Error,
                Message = new SentryMessage { Message = logEvent.MessageTemplate.Text, Formatted = message },
            };
            foreach (var property in logEvent.Properties)
            {
                sentryEvent.SetExtra(property.Key, property.Value.ToString());
            }

            SentrySdk.CaptureEvent(sentryEvent);
        }
        else if (logEvent.Level >= LogEventLevel.Information)
        {
            SentrySdk.AddBreadcrumb(message, level: logEvent.Level == LogEventLevel.Warning ? BreadcrumbLevel.Warning : BreadcrumbLevel.Info);
        }
    }
}
