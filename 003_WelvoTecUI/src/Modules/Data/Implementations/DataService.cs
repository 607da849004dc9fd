/*
 * Combines the session database, the current time filter and the current thread filter into one
 * observable data state. Each source is reduced to distinct changes. CombineLatest then rebuilds
 * the state whenever any of them changes, but only after all three have produced a value.
 * Consumers read Data and get change notifications through ObservableObject.
 */
using System;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;

using CommunityToolkit.Mvvm.ComponentModel;

using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class DataService : ObservableObject, IDataService
{
    private IDataState? data;

    public DataService(
        ISessionService sessionService,
        ITimeFilterService timeFilterService,
        IThreadFilterService threadFilterService)
    {
        var databaseChanges = sessionService.ObserveProperty(s => s.Database).DistinctUntilChanged();
        var timeFilterChanges = timeFilterService.ObserveProperty(s => s.TimeFilter).DistinctUntilChanged();
        var threadFilterChanges = threadFilterService.ObserveProperty(s => s.ThreadFilter).DistinctUntilChanged();
        databaseChanges.CombineLatest(timeFilterChanges, threadFilterChanges, (database,  timeFilter, threadFilter) =>
        {
            // The state is null unless both filters belong to the current database. For example,
            // right after a database switch a filter can still point at the previous database; the
            // state reappears once both filter services catch up.
            return database != null && timeFilter?.Database == database && threadFilter?.Database == database
                ? new DataState(database, timeFilter, threadFilter)
                : null;
        })
        .Subscribe(data => Data = data);
    }

    public IDataState? Data
    {
        get => data;
        private set => SetProperty(ref data, value);
    }
}

internal class DataState : IDataState
{
    public DataState(ISessionDatabase database, ITimeFilter timeFilter, IThreadFilter threadFilter)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        TimeFilter = timeFilter ?? throw new ArgumentNullException(nameof(timeFilter));
        ThreadFilter = threadFilter ?? throw new ArgumentNullException(nameof(threadFilter));
    }

    public ISessionDatabase Database { get; }

    public ITimeFilter TimeFilter { get; }

    public IThreadFilter ThreadFilter { get; }
}
