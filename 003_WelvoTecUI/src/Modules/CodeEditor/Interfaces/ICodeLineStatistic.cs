/*
 * Figures for one source line: its time tuple, hit count, optional info text and per-method
 * breakdown.
 */
using WelvoTec.Foundation.Common;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLineStatistic
{
    int Line { get; }

    ProfilerTimeTuple ElapsedTime { get; }

    double HitCount { get; }

    string? Info { get; }

    IReadOnlyList<ICodeLineMethodStatistic> MethodStatistics { get; }
}
