/*
 * Tries to load the code file at a given path for a symbol document identity; the CodeLoaderResult
 * carries the outcome.
 */
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeLoaderService
{
    Task<CodeLoaderResult> TryLoadCodeFileAsync(
        ISymbolDocumentIdentity documentIdentity,
        string filePath,
        CancellationToken cancellationToken = default);
}
