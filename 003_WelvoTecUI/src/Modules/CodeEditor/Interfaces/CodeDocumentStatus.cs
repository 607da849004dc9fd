/*
 * Two document states: no status, or a warning.
 */
namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal enum CodeDocumentStatus
{
    None,
    Warning
}
