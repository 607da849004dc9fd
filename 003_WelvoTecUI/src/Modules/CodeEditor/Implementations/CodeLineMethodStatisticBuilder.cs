/*
 * Mutable accumulator for one method's time and hit count on one line. Callers set ElapsedTime and
 * HitCount directly, and ToStatistic turns the current values into an immutable statistic.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeLineMethodStatisticBuilder : ICodeLineMethodStatisticBuilder
{
    public CodeLineMethodStatisticBuilder(ProfiledMethod method)
    {
        Method = method ?? throw new ArgumentNullException(nameof(method));
    }

    public ProfiledMethod Method
    {
        get;
    }

    public ProfilerTimeSpan ElapsedTime
    {
        get;
        set;
    }

    public double HitCount
    {
        get;
        set;
    }

    public ICodeLineMethodStatistic ToStatistic()
    {
        return new CodeLineMethodStatistic(Method, ElapsedTime, HitCount);
    }
}
