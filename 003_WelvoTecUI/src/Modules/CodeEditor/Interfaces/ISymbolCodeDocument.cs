/*
 * A code document tied to a symbol document identity, with a source that can be replaced.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

interface ISymbolCodeDocument : ICodeDocument
{
    ISymbolDocumentIdentity Identity { get; }
    ISymbolCodeSource? Source { get; set; }
}
