/*
 * Turns each data state published by the data service into an asynchronous call list aggregation.
 * For every state, AggregateAsync opens a connection, a read transaction and a thread filter
 * table. It then runs the synchronous Aggregate on the database invoke context. Aggregate reads
 * the total profiled time for the time filter and walks the call tree once with a
 * CallListAggregator. That walk feeds a call aggregator and a type aggregator together, and their
 * items are packed into a CallListAggregationResult.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.Data.Implementations;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

/// <summary>
///     A source of data for data grids.
/// </summary>
[SuppressMessage(
    "Style",
    "IDE0019: Use pattern matching",
    Justification = "More readable like this.")]
internal class CallListAggregationSource
    : AsyncDataSource<ICallListAggregationResult>, ICallListAggregationSource
{
    /// <summary>
    /// Carries the outputs of the synchronous Aggregate back to AggregateAsync, which adds the data
    /// state and wraps them in a CallListAggregationResult.
    /// </summary>
    private class AggregatedData
    {
        public required ProfilerTimeSpan TotalTime { get; init; }
        public required long? MaxSnapshotId { get; init; }
        public required ImmutableArray<ICallAggregationItem> Calls { get; init; }
        public required ImmutableArray<ITypeAggregationItem> Types { get; init; }
    }

    private readonly IDataService dataService;
    private readonly ICallListOptions options;

    /// <summary>
    ///     Initializes a new instance of the <see cref="CallListAggregationSource"/> class.
    /// </summary>
    /// <param name="dataService">
    ///     The data service.
    /// </param>
    /// <param name="options">
    ///     The call list options.
    /// </param>
    public CallListAggregationSource(IDataService dataService, ICallListOptions options)
    {
        this.dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        this.options = options ?? throw new ArgumentNullException(nameof(options));
    }

    #region AsyncDataSource<ICallListAggregationResult> members

    /// <summary>
    ///     Creates a data observable.
    /// </summary>
    /// <returns>
    ///     The data observable.
    /// </returns>
    protected override IObservable<IAsyncData<ICallListAggregationResult>> CreateDataObservable()
    {
        // Each value of the data service's Data property becomes an AsyncData whose factory runs
        // AggregateAsync for that state, passing on the progress reporter and cancellation token
        // the factory is given.
        return dataService
            .ObserveProperty(d => d.Data)
            .Select(dataState => AsyncData.FromFactory(
                (progress, cancellationToken) =>
                    AggregateAsync(dataState, progress, cancellationToken)))
            ;
    }

    #endregion AsyncDataSource<ICallListAggregationResult> members

    #region Implementation

    [SuppressMessage(
        "SonarQube",
        "S4457: Parameter validation in \"async\"/\"await\" methods should be wrapped",
        Justification = "That's the point.")]
    private async Task<ICallListAggregationResult?> AggregateAsync(
        IDataState? dataState,
        IProgress<IProgressInfo>? progress,
        CancellationToken cancellationToken)
    {
        // The root option is read once, so the database check below and the visit use the same
        // value.
        var rootNodeId = options.RootCallTreeNodeId;
        if (dataState is null ||
            rootNodeId is not null && rootNodeId.Value.Database != dataState.Database)
        {
            // A null result is returned when there is no data, or when the configured root node
            // belongs to a database other than the current state's.
            return null;
        }

        // The await using declarations are disposed in reverse order: thread filter table first,
        // then the transaction, then the connection.
        await using var connection = await dataState
            .Database
            .OpenConnectionAsync(cancellationToken);

        await using var transaction = await connection
            .BeginTransactionAsync(LockMode.Read, cancellationToken: cancellationToken);

        // The filter table lives on this connection, and its name is passed into the statistic
        // reader, so it has to stay alive until InvokeAsync below has finished.
        await using var threadFilterTable = await dataState
            .ThreadFilter
            .CreateTableAsync(connection, cancellationToken);

        // The table name and time range are read here so that Aggregate receives plain values
        // instead of the data state.
        var threadFilterTableName = threadFilterTable.TableName;
        var timeRange = dataState.TimeFilter.TimeRange;

        var aggregatedData = await connection.InvokeAsync(
            database => Aggregate(
                database,
                threadFilterTableName,
                timeRange,
                rootNodeId?.Value,
                progress),
            cancellationToken);

        return new CallListAggregationResult(
            dataState,
            aggregatedData.TotalTime,
            aggregatedData.MaxSnapshotId,
            aggregatedData.Types,
            aggregatedData.Calls);
    }

    private static AggregatedData Aggregate(
        ISessionDatabaseInvokeContext database,
        string threadFilterTableName,
        Shared.Range<PreciseTimeSpan> timeRange,
        long? rootCallTreeNodeId,
        IProgress<IProgressInfo>? progress)
    {
        // Every statistic read through this reader is limited by the thread filter table created
        // in AggregateAsync.
        var statisticReader = database.CreateStatisticReader(threadFilterTableName);

        // Cancellation is checked between each expensive read, using the invoke context's token.
        database.CancellationToken.ThrowIfCancellationRequested();

        var totalTime = statisticReader
            .SnapshotStatistics
            .GetStatistic(timeRange)
            .ProfiledTime;

        database.CancellationToken.ThrowIfCancellationRequested();

        // Wraps each fractional progress value as loading progress info; the aggregator accepts
        // null when no reporter was supplied.
        var progressReporter = progress is not null
            ? new Progress<double>(v =>
                progress.Report(ProgressInfo.CreateLoading(v)))
            : null;

        // By default, significance is judged against the total profiled time. For a root node
        // that is not a method, the root's own elapsed time is used instead, so that subtree is not cut away
        // as insignificant.
        var significantTime = totalTime;

        if (rootCallTreeNodeId is not null &&
            database.CallTreeNodes.GetNode(rootCallTreeNodeId.Value).CallType != CallType.Method)
        {
            significantTime = statisticReader.CallTreeStatistics.GetNodeStatistic(
                rootCallTreeNodeId.Value,
                timeRange).ElapsedTime;
        }

        // Create the aggregators.
        var callItemAggregator = new CallItemAggregator(database.CallInfos);
        // Both aggregators use the same call info provider and are passed together, so a single
        // tree walk fills both; the visitor enters and leaves each of them per node in list order.
        var typeItemAggregator = new TypeItemAggregator(database.CallInfos);

        // Visit the call-tree.
        var callAggregator = new CallListAggregator(
            database.CallTreeNodes,
            statisticReader.CallTreeStatistics,
            timeRange,
            SignificantCallTreeStatisticVisitor.GetSignificantTime(significantTime),
            progressReporter,
            statisticReader.CallTreeExceptionStatistics,
            [callItemAggregator, typeItemAggregator]);

        // The walk runs synchronously and checks the context's cancellation token; the
        // aggregators' Items are read only after it has returned.
        callAggregator.Visit(rootCallTreeNodeId, database.CancellationToken);

        // Items are copied into immutable arrays, so the result no longer depends on the
        // aggregators' lists.
        return new AggregatedData
        {
            TotalTime = totalTime,
            MaxSnapshotId = statisticReader.MaxSnapshotId,
            Calls = callItemAggregator.Items.ToImmutableArray(),
            Types = typeItemAggregator.Items.ToImmutableArray(),
        };
    }

    #endregion Implementation
}
