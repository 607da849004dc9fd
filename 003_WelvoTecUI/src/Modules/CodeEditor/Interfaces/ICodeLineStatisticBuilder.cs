/*
 * Builder for one line that hands out per-method builders and produces the finished line
 * statistic.
 */
using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLineStatisticBuilder
{
    int Line { get; }

    ICodeLineMethodStatisticBuilder GetMethodStatisticBuilder(ProfiledMethod method);

    ICodeLineStatistic ToStatistic();
}
