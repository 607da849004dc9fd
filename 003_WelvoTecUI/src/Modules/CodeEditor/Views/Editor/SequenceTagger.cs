/*
 * Supplies the syntax editor with one tag per visible method sequence and rebuilds them whenever
 * the method collection reports a change. The constructor reaches the code model through the
 * editor document, subscribes through a weak event manager and builds the first tag set. OnClosed
 * removes that subscription. Each refresh clears every tag and re-adds the tags in one batch,
 * ordered by position and numbered in that order.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging.Implementation;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using System.Collections.Specialized;

namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;

internal class SequenceTagger: CollectionTagger<ISequenceTag>
{ 
    private readonly Interfaces.ICodeDocument codeDocument;

    public SequenceTagger(ActiproSoftware.Text.ICodeDocument document) : base("SequenceTagger", null, document, false)
    {
        ArgumentNullException.ThrowIfNull(document);
        // The cast throws InvalidCastException if the editor document does not implement
        // ICodeEditorDocument.
        var editorDocument = (ICodeEditorDocument)document;
        codeDocument = editorDocument.CodeDocument;

        // A Methods collection without change notification is tagged once here and never
        // refreshed.
        if (codeDocument.Methods is INotifyCollectionChanged notifyCollectionChanged) {
            CollectionChangedEventManager.AddHandler(notifyCollectionChanged, MethodsChanged);
        }

        RefreshTags();
    }

    protected override void OnClosed()
    {
        if (codeDocument.Methods is INotifyCollectionChanged notifyCollectionChanged) {
            CollectionChangedEventManager.RemoveHandler(notifyCollectionChanged, MethodsChanged);
        }

        base.OnClosed();
    }

    private void MethodsChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        RefreshTags();
    }

    private void RefreshTags()
    {
        // The clear and all adds take place inside one batch, which is disposed when the method
        // returns.
        using var batch = CreateBatch();
        Clear();

        var snapshot = Document.CurrentSnapshot;
        var documentLineCount = snapshot.Lines.Count;

        // Skips sequences that are hidden, extern or lack columns, and those whose start or end
        // line exceeds the snapshot's line count. For equal starts, the longer, enclosing span
        // sorts first, and each tag's index follows this order.
        foreach (var e in codeDocument.Methods.SelectMany(method => method.Sequences, (method, sequence) => (method, sequence))
            .Where(e =>
                !e.sequence.IsHidden && !e.sequence.IsExtern && e.sequence.HasColumns &&
                e.sequence.StartLine <= documentLineCount && e.sequence.EndLine <= documentLineCount
            )
            .OrderBy(e => e.sequence.StartLine)
            .ThenBy(e => e.sequence.StartColumn)
            .ThenByDescending(e => e.sequence.EndLine)
            .ThenByDescending(e => e.sequence.EndColumn)
            .Select((e, index) => new SequenceTag(codeDocument, e.method, e.sequence, index))
        )
        {
            var sequence = e.Sequence;
            var startLine = sequence.StartLine - 1;
            var startColumn = sequence.StartColumn - 1;
            var endLine = sequence.EndLine - 1;
            var endColumn = sequence.EndColumn - 1;

            var range = new TextPositionRange(startLine, startColumn, endLine, endColumn);
            var span = new TextSnapshotRange(snapshot, snapshot.PositionRangeToTextRange(range));

            Add(span, e);
        }
    }
}
