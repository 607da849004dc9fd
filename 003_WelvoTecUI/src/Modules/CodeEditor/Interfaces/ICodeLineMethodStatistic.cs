/*
 * Time and hit count on one line attributed to one method, which may be null.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLineMethodStatistic
{
    ProfiledMethod? Method { get; }

    ProfilerTimeSpan ElapsedTime { get; }

    double HitCount { get; }
}
