/*
 * Profiling figures for one code document under a given data state. It holds per-line and
 * per-method statistics, maxima over lines and over sequences, and the total elapsed time. The Try
 * methods return true with a non-null statistic, or false when the line or method has none.
 */
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.Foundation.Common;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeDocumentStatistic
{
    IDataState DataState { get; }

    bool HasHitCounts { get; }

    IReadOnlyList<ICodeLineStatistic> LineStatistics { get; }

    IReadOnlyList<ICodeMethodStatistic> MethodStatistics { get; }

    ProfilerTimeTuple MaxLineElapsedTime { get; }

    ProfilerTimeTuple MaxSequenceElapsedTime { get; }

    double MaxLineHitCount { get; }

    double MaxSequenceHitCount { get; }

    ProfilerTimeSpan TotalElapsedTime { get; }

    bool TryGetLineStatistic(
        int line,
        [NotNullWhen(true)] out ICodeLineStatistic? statistic);

    bool TryGetMethodStatistic(
        ICodeMethod method,
        [NotNullWhen(true)] out ICodeMethodStatistic? statistic);
}
