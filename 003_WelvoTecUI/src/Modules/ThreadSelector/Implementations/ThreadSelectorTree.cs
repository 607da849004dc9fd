/*
 * Carries everything needed to query and show one load of the thread selector. That covers the
 * database, sort order, time type, snapshot limit, selected time range, search text and
 * highlighters, plus precomputed maximum and total times. All values are fixed at construction,
 * and the sort descriptions are copied into the base class's SortDescriptions collection. Items
 * reach these values through their typed Tree property.
 */
using System.ComponentModel;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Sql;
using WelvoTec.Foundation.Data.Sql.Builder;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.ThreadSelector.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Implementations;

internal class ThreadSelectorTree : TreeListTree, IThreadSelectorTree
{
    /// <summary>
    /// deferService is handed straight to the base and is not checked here.
    /// </summary>
    public ThreadSelectorTree(
        ISessionDatabase database,
        IEnumerable<SortDescription> sortDescriptions,
        ProfilerTimeType timeType,
        long? maxSnapshotId,
        Range<PreciseTimeSpan>? selectedTimeRange,
        string? searchText,
        IStringCaptureProvider? nameHighlighter,
        IStringCaptureProvider? idHighlighter,
        PreciseTimeSpan? maxItemSelectedTime,
        PreciseTimeSpan maxItemTotalTime,
        PreciseTimeSpan totalTime,
        IStateContainer state,
        IDeferService deferService,
        IThreadFilterService threadFilterService)
        : base(deferService)
    {
        // Only these four arguments are checked. The range, search text, highlighters, snapshot
        // limit and maximum selected time may be null.
        ArgumentNullException.ThrowIfNull(database);
        ArgumentNullException.ThrowIfNull(sortDescriptions);
        ArgumentNullException.ThrowIfNull(state);
        ArgumentNullException.ThrowIfNull(threadFilterService);

        Database = database;
        
        SortDescriptions.AddRange(sortDescriptions);
        
        TimeType = timeType;
        MaxSnapshotId = maxSnapshotId;
        SelectedTimeRange = selectedTimeRange;
        SearchText = searchText;
        NameHighlighter = nameHighlighter;
        IdHighlighter = idHighlighter;

        MaxItemSelectedTime = maxItemSelectedTime;
        MaxItemTotalTime = maxItemTotalTime;
        TotalTime = totalTime;

        State = state;
        ThreadFilterService = threadFilterService;
    }

    public ISessionDatabase Database { get; }

    public ProfilerTimeType TimeType { get; }

    public long? MaxSnapshotId { get; }

    public Range<PreciseTimeSpan>? SelectedTimeRange { get; }

    public string? SearchText { get; }

    public IStringCaptureProvider? NameHighlighter { get; }

    public IStringCaptureProvider? IdHighlighter { get; }

    /// <summary>
    /// MaxItemSelectedTime is nullable like the selected range, while the maximum item total time
    /// and the overall total time are always supplied.
    /// </summary>
    public PreciseTimeSpan? MaxItemSelectedTime { get; }

    public PreciseTimeSpan MaxItemTotalTime { get; }

    public PreciseTimeSpan TotalTime { get; }

    public IStateContainer State { get; }

    public IThreadFilterService ThreadFilterService { get; }
}
