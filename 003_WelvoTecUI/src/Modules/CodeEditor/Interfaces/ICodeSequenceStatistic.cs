/*
 * Time and hit count measured for one code sequence.
 */
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeSequenceStatistic
{
    ICodeSequence Sequence { get; }

    ProfilerTimeSpan ElapsedTime { get; }

    double HitCount { get; }
}
