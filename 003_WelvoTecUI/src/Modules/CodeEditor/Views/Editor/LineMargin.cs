using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ActiproSoftware.Text.Utility;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Margins;
using WelvoTec.Shared;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// Implements a <see cref="LineMargin" /> that uses a <see cref="ContentControl" /> with a
/// <see cref="LineTemplate" /> to display line-aligned data.
/// </summary>
internal partial class LineMargin : UserControl, IEditorViewMargin
{
    public static readonly DependencyProperty LineTemplateProperty = DependencyProperty.Register(
        nameof(LineTemplate),
        typeof(DataTemplate),
        typeof(LineMargin),
        new PropertyMetadata(default(DataTemplate)));

    public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register(
        nameof(IsLoading),
        typeof(bool),
        typeof(LineMargin),
        new PropertyMetadata(false));

    /// <summary>
    /// Keyed by view-line instance, so a line reported as removed and then re-added gets a fresh
    /// control rather than a stale one.
    /// </summary>
    private readonly Dictionary<ITextViewLine, ContentControl> lineControls = [];

    /// <summary>
    /// Initializes a new instance of the <see cref="LineMargin">LineMargin</see> class.
    /// </summary>
    public LineMargin(
        string key,
        EditorViewMarginPlacement placement,
        IEnumerable<Ordering> orderings,
        IEditorView editorView)
    {
        ArgumentNullException.ThrowIfNull(orderings);
        Key = key ?? throw new ArgumentNullException(nameof(key));
        Placement = placement;
        Orderings = orderings.ToReadOnlyCollection();
        View = editorView ?? throw new ArgumentNullException(nameof(editorView));

        this.InitializeComponent();
        // Both handlers are detached in EditorView_MarginsDestroyed; without that the view would
        // keep this margin alive after its margins are rebuilt.
        View.MarginsDestroyed += EditorView_MarginsDestroyed;
        View.TextAreaLayout += EditorView_TextAreaLayout;
    }

    /// <inheritdoc />
    public IEditorView View { get; }

    private void EditorView_MarginsDestroyed(object? sender, RoutedEventArgs e)
    {
        View.MarginsDestroyed -= EditorView_MarginsDestroyed;
        View.TextAreaLayout -= EditorView_TextAreaLayout;
    }

    /// <summary>
    /// Order matters: removals run first, then shifts, then additions, so a line both removed and
    /// re-added ends up with exactly one control.
    /// </summary>
    private void EditorView_TextAreaLayout(object? sender, TextViewTextAreaLayoutEventArgs e)
    {
        // Remove line controls for view lines that are no longer visible
        foreach (var viewLine in e.RemovedViewLines)
            if (lineControls.TryGetValue(viewLine, out var lineControl))
            {
                lineControls.Remove(viewLine);
                canvas.Children.Remove(lineControl);
            }

        // Update the vertical position of existing line controls
        foreach (var viewLine in e.TranslatedViewLines)
            if (lineControls.TryGetValue(viewLine, out var lineControl))
                UpdateVerticalPosition(lineControl, viewLine);

        // Add line controls for newly visible view lines
        foreach (var viewLine in e.AddedOrUpdatedViewLines)
            if (!lineControls.ContainsKey(viewLine))
                AddLineControl(viewLine);

        // Ensure the new controls have been measured
        canvas.UpdateLayout();
    }

    /// <summary>
    /// Adds a line control for the given view line.
    /// </summary>
    private void AddLineControl(ITextViewLine viewLine)
    {
        var lineControl = new ContentControl {
            Content = new LineControlContent(viewLine),
        };

        // Each line control stretches to the canvas width, because Canvas children otherwise size
        // to their own content.
        _ = lineControl.SetBinding(WidthProperty, new Binding {
            Source = canvas,
            Path = new PropertyPath(ActualWidthProperty),
        });

        // Bound rather than copied, so changing LineTemplate later restyles every existing line
        // control.
        _ = lineControl.SetBinding(ContentTemplateProperty, new Binding {
            Source = this,
            Path = new PropertyPath(LineTemplateProperty),
        });

        canvas.Children.Add(lineControl);
        // Added to the dictionary only after joining the canvas, so the removal step always finds
        // both together.
        lineControls.Add(viewLine, lineControl);

        UpdateVerticalPosition(lineControl, viewLine);
    }

    /// <summary>
    /// Updates the vertical position of the specified line control.
    /// </summary>
    private static void UpdateVerticalPosition(
        ContentControl lineControl,
        ITextViewLine viewLine)
    {
        var bounds = viewLine.Bounds;
        // Floored to whole pixels so line content stays crisp; for example, a top of 17.6 lands at
        // 17.
        Canvas.SetTop(lineControl, Math.Floor(bounds.Top));

        // Force the height to match the view line.
        lineControl.Height = bounds.Height;
    }

    /// <inheritdoc />
    protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
    {
        // Only width changes trigger a redraw, since height follows the view lines through
        // TextAreaLayout.
        base.OnRenderSizeChanged(sizeInfo);
        // Invalidate to respond to position/size changes
        if (sizeInfo.WidthChanged)
            View.InvalidateRender();
    }

    /// <summary>
    /// The template to use to render lines.
    /// </summary>
    /// <remarks>
    /// The bound object for each line control is a <see cref="LineControlContent" />.
    /// </remarks>
    public DataTemplate LineTemplate
    {
        get => (DataTemplate)GetValue(LineTemplateProperty);
        set => SetValue(LineTemplateProperty, value);
    }

    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    /// <inheritdoc />
    public string Key { get; }

    /// <inheritdoc />
    public EditorViewMarginPlacement Placement { get; }

    /// <inheritdoc />
    public IEnumerable<Ordering> Orderings { get; }

    /// <inheritdoc />
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "<Pending>")]
    Visibility IEditorViewMargin.Visibility => Visibility;

    /// <inheritdoc />
    public FrameworkElement VisualElement => this;

    /// <inheritdoc />
    public void Draw(
        TextViewDrawContext context)
    {
        // Do nothing since the margin is drawn with child controls
    }

    /// <summary>
    /// Represents the content of a line control in the line margin.
    /// </summary>
    private record LineControlContent(ITextViewLine ViewLine);
}
