using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Services;
using Sentry;
using Serilog;
using Serilog.Events;

namespace WelvoTec.Foundation.Common;

public class LoggerFactoryBuilder
{
    public static string DefaultLogFilePath { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Fenmelix\WelvoTec\Log\WelvoTecLog.txt");

    public Func<LogEvent, bool> SendErrorReport { get; set; }

    static LoggerFactoryBuilder()
    {
        if (!IsDebugBuild)
        {
            SentrySdk.Init(options =>
            {
                options.Dsn = "<SENTRY_DSN>";
                options.Environment = IsDebugBuild ? "development" : "production";
                options.SetBeforeSend(OnBeforeSendToSentry);
            });
            SentrySdk.ConfigureScope(scope => scope.User.Id = TrackingHelper.GetUserId());
        }
    }

    public ILoggerFactory CreateLoggerFactory()
    {
        var serilogConfig = new Serilog.LoggerConfiguration();
        serilogConfig
            .MinimumLevel.Information()
            .Enrich.WithProcessName()
            .WriteTo.File(
                DefaultLogFilePath,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} ({ProcessName}) [{Level:u3}] {Message:lj} {Properties:j}{NewLine}{Exception}",
                shared: true,
                rollingInterval: RollingInterval.Day);

        EnableSentryLogging(serilogConfig);

        var serilogLogger = serilogConfig.CreateLogger();

        return new Serilog.Extensions.Logging.SerilogLoggerFactory(serilogLogger, dispose: true);
    }

    void EnableSentryLogging(Serilog.LoggerConfiguration serilogConfig)
    {
        serilogConfig.WriteTo.Logger(
            subLogger => subLogger
                .Filter.ByIncludingOnly(SendErrorReport ?? (e => true))
                .WriteTo.Sentry(options => options.InitializeSdk = false));
    }

    static SentryEvent OnBeforeSendToSentry(SentryEvent ev)
    {
        if (ev.Exception is not null && !ev.Exception.IsRemoteLoggingEnabled())
        {
            return null;
        }

        return ev;
    }

    static bool IsDebugBuild
    {
        get
        {
#if DEBUG
            return true;
#else
            return false;
#endif
        }
    }
}
