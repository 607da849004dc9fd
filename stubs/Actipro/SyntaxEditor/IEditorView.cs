// Stand-in for ActiproSoftware's editor view: the text view of a SyntaxEditor with its margins.
using System.Windows;
using ActiproSoftware.Text.Tagging;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface IEditorView : ITextView
{
    event EventHandler<RoutedEventArgs>? MarginsDestroyed;

    ITextViewSelection Selection { get; }

    ITextViewScroller Scroller { get; }

    void InvalidateRender();

    ITagAggregator<T> CreateTagAggregator<T>() where T : ITag;
}
