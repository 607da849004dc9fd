/*
 * Actipro editor document linked back to its owning ICodeDocument.
 */
using ActiproSoftware.Text;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

internal interface ICodeEditorDocument : IEditorDocument
{
    ICodeDocument CodeDocument { get; }
}
