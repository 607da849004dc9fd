/*
 * Collects per-method builders for one source line and folds them into a line statistic. Builders
 * are keyed by ProfiledMethod, and one builder is created per method on first request.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLineStatisticBuilder : ICodeLineStatisticBuilder
{
    private readonly Dictionary<ProfiledMethod, CodeLineMethodStatisticBuilder> methodStatisticBuilders = new();

    public CodeLineStatisticBuilder(int line)
    {
        Line = line;
    }

    public int Line
    {
        get;
    }

    public ICodeLineMethodStatisticBuilder GetMethodStatisticBuilder(ProfiledMethod method)
    {
        ArgumentNullException.ThrowIfNull(method);

        if (!methodStatisticBuilders.TryGetValue(method, out CodeLineMethodStatisticBuilder? builder))
        {
            builder = new CodeLineMethodStatisticBuilder(method);

            methodStatisticBuilders.Add(method, builder);
        }

        return builder;
    }

    public ICodeLineStatistic ToStatistic()
    {
        List<ICodeLineMethodStatistic> methodStatistics = methodStatisticBuilders.Values
            .Select(b => b.ToStatistic())
            .ToList();

        ProfilerTimeTuple elapsedTime = ProfilerTimeTuple.Zero;
        double hitCount = 0;

        // A line's time is the largest of its methods' times, while hit counts add up. Methods
        // with 3 and 5 hits and times of 2 and 7 give 8 hits and a time of 7.
        foreach (ICodeLineMethodStatistic methodStatistic in methodStatistics)
        {
            elapsedTime = ProfilerTimeTuple.Max(elapsedTime, methodStatistic.ElapsedTime.ToTuple());
            hitCount += methodStatistic.HitCount;
        }

        // Info text appears only when two or more methods share the line.
        string? info = methodStatistics.Count > 1 ? Strings.MultiMethodLineInfo : null;

        return new CodeLineStatistic(Line, elapsedTime, hitCount, info, methodStatistics);
    }
}
