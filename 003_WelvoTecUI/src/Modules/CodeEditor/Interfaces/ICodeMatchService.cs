/*
 * Checks a document stream against a symbol document identity and reports match, mismatch or
 * unverifiable.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeMatchService
{
    Task<CodeMatchStatus> MatchAsync(
        ISymbolDocumentIdentity documentIdentity,
        Stream documentStream,
        CancellationToken cancellationToken = default);
}
