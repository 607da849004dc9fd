/*
 * View model for the quick-info panel. It holds the editor view and forwards the document, method
 * and sequence of the hovered sequence tag for binding.
 */
using System;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal class SequenceQuickInfoModel
{
    private readonly ISequenceTag sequenceTag;

    public SequenceQuickInfoModel(IEditorView editorView, ISequenceTag sequenceTag)
    {
        EditorView = editorView ?? throw new ArgumentNullException(nameof(editorView));
        this.sequenceTag = sequenceTag ?? throw new ArgumentNullException(nameof(sequenceTag));
    }

    public IEditorView EditorView { get; }
    /// <summary>
    /// These read through the tag on each access instead of keeping their own copies.
    /// </summary>
    public ICodeDocument? Document => sequenceTag.Document;
    public ICodeMethod? Method => sequenceTag.Method;
    public ICodeSequence? Sequence => sequenceTag.Sequence;
}
