/*
 * Accumulates time and hit count for one method on one line; ToStatistic produces the read-only
 * ICodeLineMethodStatistic.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLineMethodStatisticBuilder
{
    ProfiledMethod Method { get; }

    ProfilerTimeSpan ElapsedTime { get; set; }

    double HitCount { get; set; }

    ICodeLineMethodStatistic ToStatistic();
}
