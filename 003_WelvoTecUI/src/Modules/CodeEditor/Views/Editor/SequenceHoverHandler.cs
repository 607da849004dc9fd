using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging;
using ActiproSoftware.Text.Tagging.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Highlighting.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
using ActiproSoftware.Windows.Input;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// Implements a <see cref="ITextViewLifecycleEventSink" /> and <see cref="IEditorViewPointerInputEventSink" />
/// that highlights currently hovered sequence.
/// </summary>
internal class SequenceHoverHandler : ITextViewLifecycleEventSink, IEditorViewPointerInputEventSink
{
    /// <summary>
    /// Runs once per process before first use; the dark palette overrides the foreground to black
    /// so text stays readable on the yellow background.
    /// </summary>
    static SequenceHoverHandler()
    {
        // Register a custom highlighting style
        AmbientHighlightingStyleRegistry.Instance.Register(
            CodeEditorClassificationTypes.Hover,
            new HighlightingStyle {
                Background = Color.FromRgb(255, 238, 98)
            });

        AmbientHighlightingStyleRegistry.Instance
                                        .DarkColorPalette
                                        .SetForeground(CodeEditorClassificationTypes.Hover.Key, Colors.Black);
    }

    /// <inheritdoc />
    public void NotifyViewAttached(ITextView view)
    {
        ArgumentNullException.ThrowIfNull(view);
        // Only editor views are hooked, because UpdateHover casts the view to IEditorView.
        if (view is IEditorView)
            view.TextAreaLayout += View_TextAreaLayout;
    }

    /// <inheritdoc />
    public void NotifyViewDetached(ITextView view)
    {
        ArgumentNullException.ThrowIfNull(view);
        if (view is IEditorView)
            view.TextAreaLayout -= View_TextAreaLayout;
    }

    /// <summary>
    /// Handles the <see cref="ITextView.TextAreaLayout"/> event.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">
    /// The <see cref="TextViewTextAreaLayoutEventArgs"/> that provides data for the event.
    /// </param>
    private void View_TextAreaLayout(object? sender, TextViewTextAreaLayoutEventArgs e) => UpdateHover((IEditorView)e.View);

    /// <inheritdoc />
    public void NotifyPointerEntered(IEditorView view, InputPointerEventArgs e)
    {
    }

    /// <inheritdoc />
    public void NotifyPointerExited(IEditorView view, InputPointerEventArgs e)
    {
        ArgumentNullException.ThrowIfNull(view);
        // With the pointer outside the text, the hit test finds no text, which clears the
        // highlight and closes the popup.
        UpdateHover(view);
    }

    /// <inheritdoc />
    public void NotifyPointerHovered(IEditorView view, InputPointerEventArgs e)
    {
    }

    /// <inheritdoc />
    public void NotifyPointerMoved(IEditorView view, InputPointerEventArgs e)
    {
        ArgumentNullException.ThrowIfNull(view);
        UpdateHover(view);
    }

    /// <inheritdoc />
    public void NotifyPointerPressed(IEditorView view, InputPointerButtonEventArgs e)
    {
    }

    /// <inheritdoc />
    public void NotifyPointerReleased(IEditorView view, InputPointerButtonEventArgs e)
    {
    }

    /// <inheritdoc />
    public void NotifyPointerWheel(IEditorView view, InputPointerWheelEventArgs e)
    {
    }

    /// <summary>
    /// Updates the hover highlighting based on the current mouse position.
    /// </summary>
    /// <param name="view">The view to update.</param>
    private static void UpdateHover(IEditorView view)
    {
        // Get the bounding rectangle for the current hover position
        var mousePosition = Mouse.GetPosition(view.SyntaxEditor);
        var hitTestResult = view.SyntaxEditor.HitTest(mousePosition);

        var sequenceRange = GetSequenceRange(view, hitTestResult);

        var updated = UpdateHighlighting(view, sequenceRange);
        // Quick info is reopened only when the hovered sequence changes, so moving within one
        // sequence keeps the same popup.
        if (updated)
            UpdateQuickInfo(view, sequenceRange, hitTestResult);
    }

    /// <summary>
    /// Gets the sequence of the current <paramref name="hitTestResult"/>.
    /// </summary>
    private static TagSnapshotRange<ISequenceTag>? GetSequenceRange(IEditorView view, IHitTestResult hitTestResult)
    {
        // Check for a valid text offset and that the hit test was over text
        if (hitTestResult.View == view && hitTestResult.Offset != -1 && hitTestResult.Type == HitTestResultType.Text)
        {
            // Get active sequences at that offset
            using var tagger = view.CreateTagAggregator<ISequenceTag>();
            // Overlapping sequences are resolved by ZIndex; on equal ZIndex the first tag returned
            // wins, since the ordering is stable.
            return tagger.GetTags(new[] {
                new TextSnapshotRange(hitTestResult.Snapshot, hitTestResult.Offset)
            }).OrderByDescending(t => t.Tag.ZIndex).FirstOrDefault(); // Sequence with the highest ZIndex wins
        }

        return null;
    }


    /// <summary>
    /// Updates highlighting on the specified view based on the specified sequence range.
    /// </summary>
    /// <returns>
    /// <see langword="true" /> if highlighting was updated; otherwise, <see langword="false" />.
    /// </returns>
    private static bool UpdateHighlighting(IEditorView view, TagSnapshotRange<ISequenceTag>? sequenceRange)
    {
        var hoverTagger = GetHoverTagger(view);

        // Skips the batch when the hovered sequence is unchanged, which also gives UpdateHover its
        // signal to leave quick info alone.
        if (!IsUpdateRequired(hoverTagger, sequenceRange?.Tag))
            return false;

        // The batch makes the clear and add raise a single tags-changed notification instead of
        // two redraws.
        using (hoverTagger.CreateBatch())
        {
            hoverTagger.Clear();

            if (sequenceRange is not null)
            {
                var tag = new SequenceHoverTag(sequenceRange.Tag);
                hoverTagger.Add(sequenceRange.SnapshotRange, tag);
            }
        }

        return true;
    }

    /// <summary>
    /// Gets the <see cref="SequenceHoverTagger">hover tagger</see> for the specified view.
    /// </summary>
    private static SequenceHoverTagger GetHoverTagger(IEditorView view) =>
        (SequenceHoverTagger)view.SyntaxEditor
                                 .Document.Language.GetService<TextViewTaggerProvider<SequenceHoverTagger>>()
                                 .GetTagger<ISequenceHoverTag>(view);

    /// <summary>
    /// True when hovering nothing but a highlight exists, when the highlighted sequence differs
    /// (compared by reference), or when the tagger holds anything other than exactly one tag.
    /// </summary>
    private static bool IsUpdateRequired(SequenceHoverTagger hoverTagger, ISequenceTag? sequenceTag)
    {
        if (sequenceTag is null)
            return hoverTagger.Count != 0;

        // See if the tagger has a different sequence
        if (hoverTagger.Count == 1)
            return hoverTagger.First().Tag.SequenceTag != sequenceTag;

        return true;
    }

    /// <summary>
    /// Updates quick info for the current sequence.
    /// </summary>
    private static void UpdateQuickInfo(IEditorView view, TagSnapshotRange<ISequenceTag>? sequenceRange, IHitTestResult hitTestResult)
    {
        // Close existing sessions first
        view.SyntaxEditor.IntelliPrompt.CloseSessions(IntelliPromptSessionTypes.QuickInfo);

        // A null range only closes the popup; no empty session is opened.
        if (sequenceRange is not null)
        {
            var content = new SequenceQuickInfo { DataContext = new SequenceQuickInfoModel(view, sequenceRange.Tag) };
            var session = new QuickInfoSession {
                Context = sequenceRange.Tag,
                Content = content
            };

            // Anchored at the hovered offset rather than the sequence start, so the popup appears
            // near the pointer.
            session.Open(view, new TextRange(hitTestResult.Offset));
        }
    }
}
