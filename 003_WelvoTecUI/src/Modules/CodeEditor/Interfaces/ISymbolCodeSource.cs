/*
 * Describes one source for a symbol document: its name, description, status, file name, text and
 * any errors.
 */
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

interface ISymbolCodeSource
{
    string Name { get; }
    string Description { get; }
    CodeDocumentStatus Status { get; }
    string FileName { get; }
    string Text { get; }
    IReadOnlyList<string> Errors { get; }
}
