/*
 * Mutable counterpart of ICodeDocumentStatistic. Callers set the data state, hit count flag and
 * total time, fetch builders per line and per method, then call ToStatistic for the finished
 * result. The Get methods always return a builder, while TryGetLineMethodStatisticBuilder can
 * report that a method and sequence pair has none.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.Foundation.Common;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeDocumentStatisticBuilder
{
    IDataState DataState { get; set; }

    bool HasHitCounts { get; set; }

    ProfilerTimeSpan TotalElapsedTime { get; set; }

    ICodeLineStatisticBuilder GetLineStatisticBuilder(int line);

    ICodeMethodStatisticBuilder GetMethodStatisticBuilder(ICodeMethod method);

    bool TryGetLineMethodStatisticBuilder(
        ProfiledMethod method,
        ICodeSequence sequence,
        [NotNullWhen(true)] out ICodeLineMethodStatisticBuilder? builder);

    ICodeDocumentStatistic ToStatistic();
}
