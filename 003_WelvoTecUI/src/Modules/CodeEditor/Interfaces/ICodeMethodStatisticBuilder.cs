/*
 * Builder for one method's statistic. Sequence builders are looked up by offset, either
 * unconditionally through Get or conditionally through TryGet, and ToStatistic yields the
 * read-only result.
 */
using WelvoTec.Foundation.Data.Objects;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeMethodStatisticBuilder
{
    ICodeMethod Method { get; }

    ProfiledMethod ProfiledMethod { get; }

    ICodeSequenceStatisticBuilder GetSequenceStatisticBuilder(int offset);

    bool TryGetSequenceStatisticBuilder(
        int offset,
        [NotNullWhen(true)] out ICodeSequenceStatisticBuilder? builder);

    ICodeMethodStatistic ToStatistic();
}
