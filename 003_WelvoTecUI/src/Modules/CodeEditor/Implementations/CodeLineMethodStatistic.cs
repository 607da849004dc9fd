/*
 * Immutable record of one profiled method's elapsed time and hit count on a single source line.
 * CodeLineMethodStatisticBuilder produces it and CodeLineStatisticBuilder aggregates it per line.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLineMethodStatistic : ICodeLineMethodStatistic
{
    public CodeLineMethodStatistic(ProfiledMethod method, ProfilerTimeSpan elapsedTime, double hitCount)
    {
        Method = method ?? throw new ArgumentNullException(nameof(method));

        ElapsedTime = elapsedTime;
        HitCount = hitCount;
    }

    public ProfiledMethod Method
    {
        get;
    }

    public ProfilerTimeSpan ElapsedTime
    {
        get;
    }

    public double HitCount
    {
        get;
    }
}
