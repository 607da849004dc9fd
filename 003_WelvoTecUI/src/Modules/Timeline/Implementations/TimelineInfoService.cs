/*
 * Keeps HasSession and SessionStartTime in step with the session service. Whenever the Database or
 * IsStarted property changes, it reloads the session start time from the database headers, or
 * clears it when no database is open. Both properties raise change notifications, which
 * MousePopupModel relies on for its absolute time.
 */
using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Timeline.Interfaces;

namespace WelvoTec.UI.Modules.Timeline.Implementations;

internal class TimelineInfoService : ObservableObject, ITimelineInfoService
{
    private bool hasSession;
    private DateTimeOffset? sessionStartTime;

    public TimelineInfoService(ISessionService sessionService)
    {
        ArgumentNullException.ThrowIfNull(sessionService);

        // IsStarted is combined in only to trigger a reload when the session starts; only the
        // database value reaches the refresh.
        sessionService.ObserveProperty(s => s.Database)
            .CombineLatest(sessionService.ObserveProperty(s => s.IsStarted))
            .DoLatest((dependencies, cancellationToken) => RefreshDataAsync(dependencies.Item1, cancellationToken))
            .Subscribe();
    }

    private async Task RefreshDataAsync(ISessionDatabase? database, CancellationToken cancellationToken = default)
    {
        var sessionStartTime = database != null
            ? await database.InvokeAsync(context => context.Connection.Headers.SessionStartTime, cancellationToken)
            : null;

        // If the token was cancelled while the header query ran, neither property is changed by
        // this refresh.
        cancellationToken.ThrowIfCancellationRequested();

        HasSession = database != null;
        SessionStartTime = sessionStartTime;
    }

    public bool HasSession
    {
        get => hasSession;
        private set => SetProperty(ref hasSession, value);
    }

    public DateTimeOffset? SessionStartTime
    {
        get => sessionStartTime;
        private set => SetProperty(ref sessionStartTime, value);
    }
}
