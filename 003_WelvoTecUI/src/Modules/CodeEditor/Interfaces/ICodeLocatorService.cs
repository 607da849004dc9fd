/*
 * Tries to find code for a symbol document identity when no file path is given.
 */
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLocatorService
{
    Task<CodeLoaderResult> TryLocateCodeAsync(
        ISymbolDocumentIdentity documentIdentity,
        CancellationToken cancellationToken = default);
}
