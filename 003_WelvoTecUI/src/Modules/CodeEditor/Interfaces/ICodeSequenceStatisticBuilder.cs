/*
 * Mutable time and hit count for one sequence, turned into an ICodeSequenceStatistic by
 * ToStatistic.
 */
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeSequenceStatisticBuilder
{
    ICodeSequence Sequence { get; }

    ProfilerTimeSpan ElapsedTime { get; set; }

    double HitCount { get; set; }

    ICodeSequenceStatistic ToStatistic();
}
