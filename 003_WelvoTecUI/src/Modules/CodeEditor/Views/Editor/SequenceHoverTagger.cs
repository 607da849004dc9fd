/*
 * Holds the hover tags for one text view and also serves them as classification tags, so the
 * editor highlights whatever range is currently stored. It starts on the view's current document
 * and follows document swaps by clearing its tags and switching to the new one. The
 * DocumentChanged subscription made in the constructor is removed when the tagger closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging;
using ActiproSoftware.Text.Tagging.Implementation;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// A <see cref="CollectionTagger{TTag}"/> for <see cref="ISequenceHoverTag"/> tags.
/// </summary>
internal class SequenceHoverTagger : CollectionTagger<ISequenceHoverTag>, ITagger<IClassificationTag>
{
    private readonly ITextView view;

    public SequenceHoverTagger(ITextView view) : base(
        nameof(SequenceHoverTagger),
        null,
        (view ?? throw new ArgumentNullException(nameof(view))).SyntaxEditor.Document,
        false)
    {
        this.view = view;
        view.SyntaxEditor.DocumentChanged += SyntaxEditor_DocumentChanged;
    }

    protected override void OnClosed()
    {
        view.SyntaxEditor.DocumentChanged -= SyntaxEditor_DocumentChanged;
        base.OnClosed();
    }

    private void SyntaxEditor_DocumentChanged(object? sender, EditorDocumentChangedEventArgs e)
    {
        // Clearing first keeps ranges tied to the old document's snapshots from staying in the
        // tagger after it moves to the new document.
        Clear();
        ChangeDocument(e.NewValue);
    }

    /// <summary>
    /// Each hover tag is already a classification tag, so each stored range is wrapped again with
    /// the same tag under the classification tag type.
    /// </summary>
    IEnumerable<TagSnapshotRange<IClassificationTag>> ITagger<IClassificationTag>.GetTags(
        NormalizedTextSnapshotRangeCollection snapshotRanges,
        object? parameter) => GetTags(snapshotRanges, parameter).Select(o => new TagSnapshotRange<IClassificationTag>(o.SnapshotRange, o.Tag));
}
