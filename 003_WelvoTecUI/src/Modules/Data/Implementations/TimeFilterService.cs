/*
 * Holds one time filter for the session's current database and exposes it as an observable
 * property. When the session completes, or the database changes, it builds a filter for the whole
 * session, from zero to the session duration, in the background. The setter rejects any filter
 * tied to a database other than the current one, so a late result for an old database is dropped.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class TimeFilterService : ObservableObject, ITimeFilterService
{
    private readonly ISessionService sessionService;
    private readonly ISessionDurationService sessionDurationService;

    /// <summary>
    /// Null until a selection completes, and again after a database change.
    /// </summary>
    private ITimeFilter timeFilter;

    public TimeFilterService(ISessionService sessionService, ISessionDurationService sessionDurationService)
    {
        this.sessionService = sessionService ?? throw new ArgumentNullException(nameof(sessionService));
        this.sessionDurationService = sessionDurationService ?? throw new ArgumentNullException(nameof(sessionDurationService));

        sessionService.AddPropertyChangedHandler(s => s.Database, SessionService_DatabaseChanged);
        sessionService.AddPropertyChangedHandler(s => s.IsCompleted, SessionService_IsCompletedChanged);

        // Property handlers fire only on later changes, so a session that had already completed is
        // handled here.
        if (this.sessionService.IsCompleted)
        {
            Async.Begin(() => SelectAllAsync());
        }
    }

    private void SessionService_DatabaseChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Cleared first so the old database's filter is not shown while the new duration loads.
        TimeFilter = null;

        if (sessionService.IsCompleted)
        {
            Async.Begin(() => SelectAllAsync());
        }
    }

    private void SessionService_IsCompletedChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Fills the filter only when it is empty, so an existing selection survives later
        // IsCompleted changes.
        if (sessionService.IsCompleted && TimeFilter is null)
        {
            Async.Begin(() => SelectAllAsync());
        }
    }

    public async Task SelectAllAsync(CancellationToken cancellationToken = default)
    {
        if (sessionService.Database is not {} database)
        {
            // Having no database is reported as cancellation, not as a failure.
            throw new OperationCanceledException();
        }

        var sessionDuration = await sessionDurationService.GetDurationAsync(database, cancellationToken);
        // Checked after the await so a cancellation during the duration lookup never sets a
        // filter.
        cancellationToken.ThrowIfCancellationRequested();

        // For example, a 5-second duration gives the range 0 to 5 seconds.
        var timeRange = new Range<PreciseTimeSpan>(PreciseTimeSpan.Zero, sessionDuration);
        TimeFilter = new TimeFilter(database, timeRange);
    }

    public void Select(Range<PreciseTimeSpan> timeRange)
    {
        if (sessionService.Database is {} database)
        {
            // With no database the call does nothing.
            TimeFilter = new TimeFilter(database, timeRange);
        }
    }

    public ITimeFilter? TimeFilter
    {
        get => timeFilter;
        set
        {
            // A filter for another database is ignored without raising PropertyChanged. Null is
            // always accepted so the filter can be cleared.
            if (value is null || value.Database == sessionService.Database)
            {
                SetProperty(ref timeFilter, value);
            }
        }
    }
}
