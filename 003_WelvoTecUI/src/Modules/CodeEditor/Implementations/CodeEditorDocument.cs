/*
 * Wraps a code document in a read-only editor document so the editor control can display it while
 * keeping a reference to the original.
 */
using ActiproSoftware.Text.Implementation;

using WelvoTec.UI.Modules.CodeEditor.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorDocument : EditorDocument, ICodeEditorDocument
{
    public CodeEditorDocument(ICodeDocument codeDocument)
    {
        CodeDocument = codeDocument ?? throw new ArgumentNullException(nameof(codeDocument));

        IsReadOnly = true;
    }

    public ICodeDocument CodeDocument
    {
        get;
    }
}
