/*
 * Creates the three kinds of symbol code source: embedded text, a file with a match status, or a
 * source that was not found.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

interface ISymbolCodeSourceService
{
    ISymbolCodeSource CreateEmbeddedSource(string originalFileName, string text);
    ISymbolCodeSource CreateFileSource(string fileName, string text, CodeMatchStatus matchStatus);
    ISymbolCodeSource CreateNotFoundSource(string originalFileName);
}
