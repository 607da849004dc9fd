/*
 * Statistics for one code method and its profiled method, held per sequence.
 * TryGetSequenceStatistic returns true with a non-null result, or false when the sequence has
 * none.
 */
using WelvoTec.Foundation.Data.Objects;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeMethodStatistic
{
    ICodeMethod Method { get; }

    ProfiledMethod ProfiledMethod { get; }

    IReadOnlyList<ICodeSequenceStatistic> SequenceStatistics { get; }

    bool TryGetSequenceStatistic(
        ICodeSequence sequence,
        [NotNullWhen(true)] out ICodeSequenceStatistic? statistic);
}
