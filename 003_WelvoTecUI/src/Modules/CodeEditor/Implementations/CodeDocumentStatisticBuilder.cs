/*
 * Accumulates profiling statistics for one code document and turns them into an immutable document
 * statistic. Callers fetch per-line and per-method builders on demand and fill them in. Each
 * builder is created once and returned again for the same key. TryGetLineMethodStatisticBuilder
 * routes a profiled method's code sequence to the builder of that sequence's start line.
 * ToStatistic may only be called after DataState is set. It builds a statistic from every builder
 * and computes the maxima that the result carries next to the collected statistics.
 */
using System.Diagnostics.CodeAnalysis;

using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeDocumentStatisticBuilder : ICodeDocumentStatisticBuilder
{
    /// <summary>
    /// Keyed by line number. Entries are created lazily and never removed, so values written
    /// through a returned builder accumulate across calls.
    /// </summary>
    private readonly Dictionary<int, CodeLineStatisticBuilder> lineStatisticBuilders = new();
    private readonly Dictionary<ICodeMethod, CodeMethodStatisticBuilder> methodStatisticBuilders = new();

    public IDataState? DataState
    {
        get;
        set;
    }

    public bool HasHitCounts
    {
        get;
        set;
    }

    public ProfilerTimeSpan TotalElapsedTime
    {
        get;
        set;
    }

    public ICodeLineStatisticBuilder GetLineStatisticBuilder(int line)
    {
        if (!lineStatisticBuilders.TryGetValue(line, out CodeLineStatisticBuilder? builder))
        {
            builder = new CodeLineStatisticBuilder(line);

            lineStatisticBuilders.Add(line, builder);
        }

        return builder;
    }

    public ICodeMethodStatisticBuilder GetMethodStatisticBuilder(ICodeMethod method)
    {
        ArgumentNullException.ThrowIfNull(method);

        if (!methodStatisticBuilders.TryGetValue(method, out CodeMethodStatisticBuilder? builder))
        {
            builder = new CodeMethodStatisticBuilder(method);

            methodStatisticBuilders.Add(method, builder);
        }

        return builder;
    }

    public bool TryGetLineMethodStatisticBuilder(ProfiledMethod method, ICodeSequence sequence, [NotNullWhen(true)] out ICodeLineMethodStatisticBuilder? builder)
    {
        ArgumentNullException.ThrowIfNull(method);

        ArgumentNullException.ThrowIfNull(sequence);

        if (sequence.IsHidden || sequence.IsExtern)
        {
            builder = null;

            return false;
        }

        builder = GetLineStatisticBuilder(sequence
            .StartLine)
            .GetMethodStatisticBuilder(method);

        return true;
    }

    public ICodeDocumentStatistic ToStatistic()
    {
        if (DataState is null)
        {
            throw new InvalidOperationException("DataState must be set.");
        }

        // Maxima start at zero, so a document with no lines or no sequences reports zero instead
        // of failing on an empty set.
        ProfilerTimeTuple maxLineElapsedTime = ProfilerTimeTuple.Zero;
        double maxLineHitCount = 0;

        // Line statistics are sorted by ascending line number, while the method statistics below
        // keep the dictionary's enumeration order.
        List<ICodeLineStatistic> lineStatistics = lineStatisticBuilders.Values
            .Select(b => b.ToStatistic())
            .OrderBy(s => s.Line)
            .ToList();

        foreach (ICodeLineStatistic lineStatistic in lineStatistics)
        {
            maxLineElapsedTime = ProfilerTimeTuple.Max(maxLineElapsedTime, lineStatistic.ElapsedTime);
            maxLineHitCount = Math.Max(maxLineHitCount, lineStatistic.HitCount);
        }

        ProfilerTimeTuple maxSequenceElapsedTime = ProfilerTimeTuple.Zero;
        double maxSequenceHitCount = 0;

        List<ICodeMethodStatistic> methodStatistics = methodStatisticBuilders.Values
            .Select(b => b.ToStatistic())
            .ToList();

        // The sequence maxima span the sequences of all methods together. For example, hit counts
        // of 4 in one method and 9 in another give 9.
        foreach (ICodeSequenceStatistic sequenceStatistic in methodStatistics.SelectMany(m => m.SequenceStatistics))
        {
            maxSequenceElapsedTime = ProfilerTimeTuple.Max(maxSequenceElapsedTime, sequenceStatistic.ElapsedTime.ToTuple());
            maxSequenceHitCount = Math.Max(maxSequenceHitCount, sequenceStatistic.HitCount);
        }

        return new CodeDocumentStatistic(
            DataState,
            HasHitCounts,
            lineStatistics,
            methodStatistics,
            maxLineElapsedTime,
            maxSequenceElapsedTime,
            maxLineHitCount,
            maxSequenceHitCount,
            TotalElapsedTime);
    }
}
