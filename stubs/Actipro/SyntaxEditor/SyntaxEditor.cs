// Stand-in for ActiproSoftware's SyntaxEditor: shows the document's text in a read-only
// monospace text box (no highlighting), with the margins made by ViewMarginFactories (and the
// line numbers when IsLineNumberMarginVisible) at its sides in their order, a find pane (Ctrl+F)
// and quick info popups; language services see the view's lifecycle and pointer input.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public class SyntaxEditor : Control
{
    public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
        nameof(Document), typeof(IEditorDocument), typeof(SyntaxEditor), new PropertyMetadata(null, OnDocumentChanged));

    public static readonly DependencyProperty IsLineNumberMarginVisibleProperty = DependencyProperty.Register(
        nameof(IsLineNumberMarginVisible), typeof(bool), typeof(SyntaxEditor), new PropertyMetadata(false, OnIsLineNumberMarginVisibleChanged));

    private readonly TextBox textBox = new()
    {
        IsReadOnly = true,
        IsReadOnlyCaretVisible = true,
        AcceptsReturn = true,
        AcceptsTab = true,
        BorderThickness = new Thickness(0),
        FontFamily = new FontFamily("Consolas, Courier New"),
        HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
        VerticalScrollBarVisibility = ScrollBarVisibility.Auto
    };

    private readonly DockPanel root = new() { LastChildFill = true };
    private readonly StackPanel leftMargins = new() { Orientation = Orientation.Horizontal };
    private readonly StackPanel rightMargins = new() { Orientation = Orientation.Horizontal };
    private readonly EditorView view;
    private readonly List<IEditorViewMargin> margins = [];
    private SearchOverlayPane? searchPane;

    public SyntaxEditor()
    {
        view = new EditorView(this, textBox);
        DockPanel.SetDock(leftMargins, Dock.Left);
        DockPanel.SetDock(rightMargins, Dock.Right);
        root.Children.Add(leftMargins);
        root.Children.Add(rightMargins);
        root.Children.Add(textBox);
        Template = new ControlTemplate(typeof(SyntaxEditor)) { VisualTree = new FrameworkElementFactory(typeof(ContentPresenter)) };
        Loaded += (s, e) => CreateMargins();
        Unloaded += (s, e) => DestroyMargins();
    }

    public event EventHandler<EditorDocumentChangedEventArgs>? DocumentChanged;

    public event EventHandler<OverlayPaneEventArgs>? OverlayPaneOpened;

    public IEditorDocument? Document
    {
        get => (IEditorDocument?)GetValue(DocumentProperty);
        set => SetValue(DocumentProperty, value);
    }

    public bool IsLineNumberMarginVisible
    {
        get => (bool)GetValue(IsLineNumberMarginVisibleProperty);
        set => SetValue(IsLineNumberMarginVisibleProperty, value);
    }

    public IEditorView ActiveView => view;

    public IntelliPromptManager IntelliPrompt { get; } = new();

    public Collection<IEditorViewMarginFactory> ViewMarginFactories { get; } = [];

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (VisualChildrenCount > 0 && GetVisualChild(0) is ContentPresenter presenter)
        {
            presenter.Content = root;
        }
    }

    /// <summary>Finds the text position under <paramref name="point"/> (relative to this editor).</summary>
    public IHitTestResult HitTest(Point point)
    {
        var snapshot = Document?.CurrentSnapshot;
        var offset = snapshot is null ? -1 : textBox.GetCharacterIndexFromPoint(TranslatePoint(point, textBox), false);
        return new Implementation.HitTestResult(offset >= 0 ? HitTestResultType.Text : HitTestResultType.None, view, offset, snapshot);
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        base.OnPreviewKeyDown(e);
        if (e.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
        {
            OpenSearchOverlayPane();
            e.Handled = true;
        }
    }

    internal void FindNext(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        var start = textBox.SelectionStart + textBox.SelectionLength;
        var index = textBox.Text.IndexOf(text, Math.Min(start, textBox.Text.Length), StringComparison.CurrentCultureIgnoreCase);
        if (index < 0)
        {
            index = textBox.Text.IndexOf(text, StringComparison.CurrentCultureIgnoreCase);
        }
        if (index >= 0)
        {
            textBox.Select(index, text.Length);
            textBox.ScrollToLine(textBox.GetLineIndexFromCharacterIndex(index));
        }
    }

    internal void CloseSearchOverlayPane()
    {
        if (searchPane is not null)
        {
            root.Children.Remove(searchPane);
            searchPane = null;
            textBox.Focus();
        }
    }

    private void OpenSearchOverlayPane()
    {
        if (searchPane is null)
        {
            searchPane = new SearchOverlayPane(this);
            DockPanel.SetDock(searchPane, Dock.Top);
            root.Children.Insert(0, searchPane);
            OverlayPaneOpened?.Invoke(this, new OverlayPaneEventArgs(searchPane));
        }
        searchPane.FocusFindText();
    }

    private void CreateMargins()
    {
        DestroyMargins();
        var created = ViewMarginFactories.SelectMany(f => f.CreateMargins(view)).ToList();
        if (IsLineNumberMarginVisible)
        {
            created.Add(new Margins.Implementation.LineNumberMargin(view));
        }
        margins.AddRange(OrderableHelper.Sort(created));
        foreach (var margin in margins)
        {
            (margin.Placement == EditorViewMarginPlacement.Left ? leftMargins : rightMargins).Children.Add(margin.VisualElement);
        }
        // New margins learn of every visible line.
        view.ResetLines();
    }

    private void DestroyMargins()
    {
        if (margins.Count == 0)
        {
            return;
        }
        leftMargins.Children.Clear();
        rightMargins.Children.Clear();
        margins.Clear();
        view.OnMarginsDestroyed();
    }

    private void Document_TextChanged(object? sender, EventArgs e) => ShowText();

    private void ShowText()
    {
        IntelliPrompt.CloseSessions(IntelliPromptSessionTypes.QuickInfo);
        textBox.Text = Document?.CurrentSnapshot.Text ?? string.Empty;
        textBox.IsReadOnly = true;
        view.ResetLines();
    }

    private static void OnIsLineNumberMarginVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (SyntaxEditor)d;
        if (editor.IsLoaded)
        {
            editor.CreateMargins();
        }
    }

    private static void OnDocumentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var editor = (SyntaxEditor)d;
        var oldDocument = (IEditorDocument?)e.OldValue;
        var newDocument = (IEditorDocument?)e.NewValue;
        if (oldDocument is not null)
        {
            oldDocument.TextChanged -= editor.Document_TextChanged;
            foreach (var sink in oldDocument.Language.GetServices<ITextViewLifecycleEventSink>())
            {
                sink.NotifyViewDetached(editor.view);
            }
        }
        editor.ShowText();
        editor.DocumentChanged?.Invoke(editor, new EditorDocumentChangedEventArgs(oldDocument, newDocument));
        if (newDocument is not null)
        {
            newDocument.TextChanged += editor.Document_TextChanged;
            foreach (var sink in newDocument.Language.GetServices<ITextViewLifecycleEventSink>())
            {
                sink.NotifyViewAttached(editor.view);
            }
        }
    }
}
