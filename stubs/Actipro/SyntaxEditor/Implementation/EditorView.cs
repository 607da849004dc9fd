// Stand-in for ActiproSoftware's editor view: the text box of a SyntaxEditor; it reports the
// visible lines after each scroll, resize or document change (TextAreaLayout), moves the caret,
// scrolls and hands pointer input to the language's pointer input services.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Tagging;
using ActiproSoftware.Windows.Input;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;

public class EditorView : IEditorView, ITextViewSelection, ITextViewScroller
{
    private readonly Dictionary<int, TextViewLine> viewLines = [];
    private bool isLayoutPending;

    public EditorView(SyntaxEditor syntaxEditor, TextBox textBox)
    {
        SyntaxEditor = syntaxEditor ?? throw new ArgumentNullException(nameof(syntaxEditor));
        TextBox = textBox ?? throw new ArgumentNullException(nameof(textBox));
        TextBox.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler((s, e) => InvalidateRender()));
        TextBox.SizeChanged += (s, e) => InvalidateRender();
        TextBox.MouseEnter += (s, e) => Notify(sink => sink.NotifyPointerEntered(this, new InputPointerEventArgs(e)));
        TextBox.MouseLeave += (s, e) => Notify(sink => sink.NotifyPointerExited(this, new InputPointerEventArgs(e)));
        TextBox.MouseMove += (s, e) => Notify(sink => sink.NotifyPointerMoved(this, new InputPointerEventArgs(e)));
        TextBox.PreviewMouseDown += (s, e) => Notify(sink => sink.NotifyPointerPressed(this, new InputPointerButtonEventArgs(e)));
        TextBox.PreviewMouseUp += (s, e) => Notify(sink => sink.NotifyPointerReleased(this, new InputPointerButtonEventArgs(e)));
        TextBox.PreviewMouseWheel += (s, e) => Notify(sink => sink.NotifyPointerWheel(this, new InputPointerWheelEventArgs(e)));
    }

    public event EventHandler<TextViewTextAreaLayoutEventArgs>? TextAreaLayout;

    public event EventHandler<RoutedEventArgs>? MarginsDestroyed;

    public SyntaxEditor SyntaxEditor { get; }

    public TextBox TextBox { get; }

    public ITextViewSelection Selection => this;

    public ITextViewScroller Scroller => this;

    public TextPosition CaretPosition
    {
        get => SyntaxEditor.Document?.CurrentSnapshot.OffsetToPosition(TextBox.CaretIndex) ?? default;
        set
        {
            if (SyntaxEditor.Document is { } document)
            {
                TextBox.CaretIndex = document.CurrentSnapshot.PositionToOffset(value);
            }
        }
    }

    public void ScrollTo(TextViewScrollState scrollState)
    {
        ArgumentNullException.ThrowIfNull(scrollState);
        var line = Math.Clamp(scrollState.Position.Line, 0, Math.Max(0, TextBox.LineCount - 1));
        TextBox.ScrollToLine(line);
    }

    public ITagAggregator<T> CreateTagAggregator<T>() where T : ITag => new TagAggregator<T>(this);

    /// <summary>Lays out the visible lines again (after the dispatcher's current work).</summary>
    public void InvalidateRender()
    {
        if (!isLayoutPending)
        {
            isLayoutPending = true;
            TextBox.Dispatcher.BeginInvoke(LayoutLines, DispatcherPriority.Render);
        }
    }

    /// <summary>Drops all view lines (after a document or margin change) and lays out again.</summary>
    internal void ResetLines()
    {
        var removed = viewLines.Values.ToList<ITextViewLine>();
        viewLines.Clear();
        if (removed.Count > 0)
        {
            TextAreaLayout?.Invoke(this, new TextViewTextAreaLayoutEventArgs(this, [], removed, []));
        }
        InvalidateRender();
    }

    internal void OnMarginsDestroyed() => MarginsDestroyed?.Invoke(this, new RoutedEventArgs());

    private void LayoutLines()
    {
        isLayoutPending = false;
        var first = TextBox.GetFirstVisibleLineIndex();
        var last = TextBox.GetLastVisibleLineIndex();
        var visible = new Dictionary<int, Rect>();
        if (first >= 0)
        {
            for (var line = first; line <= last; line++)
            {
                var offset = TextBox.GetCharacterIndexFromLineIndex(line);
                if (offset < 0)
                {
                    continue;
                }
                var rect = TextBox.GetRectFromCharacterIndex(offset);
                if (!rect.IsEmpty)
                {
                    visible[line] = new Rect(0, rect.Top, TextBox.ActualWidth, rect.Height);
                }
            }
        }

        var removed = viewLines.Where(p => !visible.ContainsKey(p.Key)).Select(p => p.Value).ToList<ITextViewLine>();
        foreach (var line in removed)
        {
            viewLines.Remove(line.StartPosition.Line);
        }
        var added = new List<ITextViewLine>();
        var translated = new List<ITextViewLine>();
        foreach (var (line, bounds) in visible)
        {
            if (viewLines.TryGetValue(line, out var viewLine))
            {
                if (viewLine.Bounds != bounds)
                {
                    viewLine.Bounds = bounds;
                    translated.Add(viewLine);
                }
            }
            else
            {
                viewLine = new TextViewLine(new TextPosition(line, 0)) { Bounds = bounds };
                viewLines.Add(line, viewLine);
                added.Add(viewLine);
            }
        }
        TextAreaLayout?.Invoke(this, new TextViewTextAreaLayoutEventArgs(this, added, removed, translated));
    }

    private void Notify(Action<IEditorViewPointerInputEventSink> notify)
    {
        foreach (var sink in SyntaxEditor.Document?.Language.GetServices<IEditorViewPointerInputEventSink>() ?? [])
        {
            notify(sink);
        }
    }
}
