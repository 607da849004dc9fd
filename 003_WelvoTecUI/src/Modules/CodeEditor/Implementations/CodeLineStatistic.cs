/*
 * Immutable per-line profiling result: the line number, its aggregated time and hit count,
 * optional info text, and the per-method statistics behind them.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLineStatistic : ICodeLineStatistic
{
    public CodeLineStatistic(int line, ProfilerTimeTuple elapsedTime, double hitCount, string? info, IEnumerable<ICodeLineMethodStatistic> methodStatistics)
    {
        ArgumentNullException.ThrowIfNull(methodStatistics);

        Line = line;

        ElapsedTime = elapsedTime;
        HitCount = hitCount;

        Info = info;

        // A null sequence throws above. Otherwise the statistics are exposed as a read-only list
        // through ToReadOnlyCollection.
        MethodStatistics = methodStatistics.ToReadOnlyCollection();
    }

    public int Line
    {
        get;
    }

    public ProfilerTimeTuple ElapsedTime
    {
        get;
    }

    public double HitCount
    {
        get;
    }

    public string? Info
    {
        get;
    }

    public IReadOnlyList<ICodeLineMethodStatistic> MethodStatistics
    {
        get;
    }
}
