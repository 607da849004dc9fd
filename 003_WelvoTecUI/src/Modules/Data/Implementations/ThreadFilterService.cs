/*
 * Holds the currently selected thread filter. It resets the filter to an all-threads filter
 * whenever the session database changes, or to null when no database is open. The setter accepts
 * only filters for the current database, and it disposes filters that are replaced or refused if
 * they implement IDisposable.
 */
using System;
using System.Reactive.Linq;

using CommunityToolkit.Mvvm.ComponentModel;

using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class ThreadFilterService : ObservableObject, IThreadFilterService
{
    private readonly ISessionService sessionService;
    private IThreadFilter? threadFilter;

    public ThreadFilterService(ISessionService sessionService)
    {
        ArgumentNullException.ThrowIfNull(sessionService);

        this.sessionService = sessionService;

        sessionService.ObserveProperty(s => s.Database).DistinctUntilChanged()
            .Subscribe(database => ThreadFilter = database == null ? null : new AllThreadFilter(database));
    }

    public IThreadFilter? ThreadFilter
    {
        get => threadFilter;
        set
        {
            // A filter for another database is refused and disposed. Setting the same filter again
            // makes SetProperty return false, so nothing is disposed.
            if (value == null || ReferenceEquals(value.Database, sessionService.Database))
            {
                var oldValue = threadFilter;
                if (SetProperty(ref threadFilter, value))
                {
                    (oldValue as IDisposable)?.Dispose();
                }
            }
            else
            {
                (value as IDisposable)?.Dispose();
            }
        }
    }

    public IThreadFilterBuilder CreateFilterBuilder(ISessionDatabase database)
    {
        ArgumentNullException.ThrowIfNull(database);

        return new ThreadFilterBuilder(database);
    }
}
