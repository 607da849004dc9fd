/*
 * Builds the profiling statistic for one code document from the methods shown in it. A read-locked
 * transaction and a thread filter table are opened on one connection and kept until the awaited
 * InvokeAsync finishes, then disposed in reverse order. Inside the callback, one multi-statistic
 * reader over the filter table supplies the document's total profiled time for the time filter
 * range. It also supplies the IL spans of each method. Those spans are folded into per-sequence
 * and per-line elapsed times, and into hit counts when the connection headers report them. Methods
 * the module cannot resolve by definition token add nothing.
 */
using Microsoft.Extensions.Logging;

using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeStatisticService : ICodeStatisticService
{
    private readonly ILogger<CodeStatisticService> logger;

    public CodeStatisticService(ILogger<CodeStatisticService> logger)
    {
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<ICodeDocumentStatistic> GetDocumentStatisticAsync(IDataState dataState, IEnumerable<ICodeMethod> methods, CancellationToken cancellationToken = default)
    {
        await using ISessionDatabaseConnection connection = await dataState.Database.OpenConnectionAsync(cancellationToken);
        await using ISessionDatabaseTransaction transaction = await connection.BeginTransactionAsync(
                                                                  LockMode.Read, cancellationToken);
        await using IThreadFilterTable threadFilterTable = await dataState.ThreadFilter.CreateTableAsync(
                                                               connection, cancellationToken);

        // The table name and time range are read once, so every method in the loop is measured
        // against the same filter and range.
        string threadFilterTableName = threadFilterTable.TableName;
        Range<PreciseTimeSpan> timeRange = dataState.TimeFilter.TimeRange;

        return await connection.InvokeAsync(
                   context =>
                   {
                       ICodeDocumentStatisticBuilder documentStatisticBuilder = new CodeDocumentStatisticBuilder { DataState = dataState };

                       IMultiStatisticReader readers = context.CreateStatisticReader(threadFilterTableName);

                       // Profiled time of the whole range, independent of which methods are in the
                       // document.
                       documentStatisticBuilder.TotalElapsedTime = readers.SnapshotStatistics.GetStatistic(timeRange).ProfiledTime;
                       // The same flag is passed down for every method, so hit counts are either
                       // computed for all methods or for none.
                       documentStatisticBuilder.HasHitCounts = context.Connection.Headers.HitCountsAvailable;

                       foreach (ICodeMethod method in methods)
                       {
                           // Cancellation is checked between methods, so a long method list can be
                           // abandoned part way.
                           context.CancellationToken.ThrowIfCancellationRequested();
                           AddMethodStatistics(
                               documentStatisticBuilder, readers.ILStatistics, method, timeRange, documentStatisticBuilder.HasHitCounts,
                               logger);
                       }

                       return documentStatisticBuilder.ToStatistic();
                   }, cancellationToken);
    }

    private static void AddMethodStatistics(ICodeDocumentStatisticBuilder documentStatisticBuilder, IILStatisticReader ilStatisticReader, ICodeMethod method, Range<PreciseTimeSpan> timeRange, bool hitCountsAvailable,
        ILogger<CodeStatisticService> logger)
    {
        // A method whose definition token the module cannot resolve gets no method statistic
        // builder and is skipped silently.
        if (!method.Module.TryGetMethod(method.MethodDefinitionToken, out ProfiledMethod? profiledMethod))
        {
            return;
        }

        ICodeMethodStatisticBuilder methodStatisticBuilder = documentStatisticBuilder.GetMethodStatisticBuilder(method);

        AddILStatistics(documentStatisticBuilder, methodStatisticBuilder, ilStatisticReader, timeRange, hitCountsAvailable, logger);
    }

    private static void AddILStatistics(ICodeDocumentStatisticBuilder documentStatisticBuilder, ICodeMethodStatisticBuilder methodStatisticBuilder, IILStatisticReader ilStatisticReader, Range<PreciseTimeSpan> timeRange, bool hitCountsAvailable,
        ILogger<CodeStatisticService> logger)
    {
        // The spans are materialized once because both the elapsed-time pass and the hit-count
        // pass enumerate them.
        List<ILStatisticSpan> ilStatistics = ilStatisticReader.GetMethodILStatistics(methodStatisticBuilder.ProfiledMethod.Id, timeRange).ToList();
        CalculateElapsedTimes(documentStatisticBuilder, methodStatisticBuilder, ilStatistics);

        if (hitCountsAvailable)
        {
            CalculateHitCounts(documentStatisticBuilder, methodStatisticBuilder, ilStatistics);
        }
    }

    /// <summary>
    /// Adds each span's elapsed time to the sequence starting at the span's end offset, and to that
    /// sequence's line-method entry when the document has one. For example, two spans ending at
    /// offset 8 with 2 ms and 3 ms add 5 ms to sequence 8. Spans with a negative offset, or an
    /// offset that matches no sequence, are dropped.
    /// </summary>
    private static void CalculateElapsedTimes(ICodeDocumentStatisticBuilder documentStatisticBuilder, ICodeMethodStatisticBuilder methodStatisticBuilder, List<ILStatisticSpan> ilStatistics)
    {
        foreach (ILStatisticSpan ilStatistic in ilStatistics)
        {
            int offset = ilStatistic.Offset;

            if (offset < 0 || !methodStatisticBuilder.TryGetSequenceStatisticBuilder(offset, out ICodeSequenceStatisticBuilder? sequenceStatisticBuilder))
            {
                continue;
            }

            sequenceStatisticBuilder.ElapsedTime += ilStatistic.ElapsedTime;

            if (documentStatisticBuilder.TryGetLineMethodStatisticBuilder(methodStatisticBuilder.ProfiledMethod, sequenceStatisticBuilder.Sequence, out ICodeLineMethodStatisticBuilder? lineMethodStatisticBuilder))
            {
                lineMethodStatisticBuilder.ElapsedTime += ilStatistic.ElapsedTime;
            }
        }
    }

    /// <summary>
    /// Nets hit counts per offset: a span subtracts its BeginEnterCount from its PreviousOffset and
    /// adds its EndEnterCount to its Offset. For example, span 0→8 (begin 3, end 5) and span 8→12
    /// (begin 2, end 2) give offset 0 = −3, offset 8 = 5−2 = 3 and offset 12 = 2.
    /// </summary>
    private static void CalculateHitCounts(ICodeDocumentStatisticBuilder documentStatisticBuilder, ICodeMethodStatisticBuilder methodStatisticBuilder, List<ILStatisticSpan> ilStatistics)
    {
        Dictionary<int, double> offsetHitCounts = new Dictionary<int, double>();

        void AddOffsetHitCount(int offset, double hitCountDelta)
        {
            // Negative offsets, such as −1 on spans that start or end outside the method, take no
            // count.
            if (offset < 0)
            {
                return;
            }

            if (offsetHitCounts.TryGetValue(offset, out double hitCount))
            {
                offsetHitCounts[offset] = hitCount + hitCountDelta;
            }
            else
            {
                offsetHitCounts[offset] = hitCountDelta;
            }
        }

        foreach (ILStatisticSpan ilStatistic in ilStatistics)
        {
            AddOffsetHitCount(ilStatistic.PreviousOffset, -ilStatistic.BeginEnterCount);
            AddOffsetHitCount(ilStatistic.Offset, +ilStatistic.EndEnterCount);
        }

        foreach ((int offset, double hitCount) in offsetHitCounts)
        {
            if (!methodStatisticBuilder.TryGetSequenceStatisticBuilder(offset, out ICodeSequenceStatisticBuilder? sequenceStatisticBuilder))
            {
                continue;
            }

            // Counts only ever raise an existing value, so repeated or lower results cannot shrink
            // it.
            if (sequenceStatisticBuilder.HitCount < hitCount)
            {
                sequenceStatisticBuilder.HitCount = hitCount;
            }

            if (documentStatisticBuilder.TryGetLineMethodStatisticBuilder(methodStatisticBuilder.ProfiledMethod, sequenceStatisticBuilder.Sequence, out ICodeLineMethodStatisticBuilder? lineMethodStatisticBuilder))
            {
                // A line holding several sequences keeps the largest of their counts. With
                // sequences 8 and 12 on one line in the example above, the line shows 3.
                if (lineMethodStatisticBuilder.HitCount < hitCount)
                {
                    lineMethodStatisticBuilder.HitCount = hitCount;
                }
            }
        }
    }
}
