// Stand-in for ActiproSoftware's line number margin ("Line Number"): the one-based number of each
// visible line, beside it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ActiproSoftware.Text.Utility;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Margins.Implementation;

public class LineNumberMargin : Canvas, IEditorViewMargin
{
    public const string MarginKey = "Line Number";

    private readonly Dictionary<ITextViewLine, TextBlock> numbers = [];

    public LineNumberMargin(IEditorView view)
    {
        View = view ?? throw new ArgumentNullException(nameof(view));
        ClipToBounds = true;
        MinWidth = 32;
        View.TextAreaLayout += View_TextAreaLayout;
        View.MarginsDestroyed += (s, e) => View.TextAreaLayout -= View_TextAreaLayout;
    }

    public IEditorView View { get; }

    public string Key => MarginKey;

    public IEnumerable<Ordering> Orderings => [];

    public EditorViewMarginPlacement Placement => EditorViewMarginPlacement.Left;

    public FrameworkElement VisualElement => this;

    public void Draw(TextViewDrawContext context)
    {
    }

    private void View_TextAreaLayout(object? sender, TextViewTextAreaLayoutEventArgs e)
    {
        foreach (var line in e.RemovedViewLines)
        {
            if (numbers.Remove(line, out var number))
            {
                Children.Remove(number);
            }
        }
        foreach (var line in e.AddedOrUpdatedViewLines.Concat(e.TranslatedViewLines))
        {
            if (!numbers.TryGetValue(line, out var number))
            {
                number = new TextBlock { Text = line.StartPosition.DisplayLine.ToString(System.Globalization.CultureInfo.CurrentCulture), Foreground = Brushes.Gray, TextAlignment = TextAlignment.Right, Padding = new Thickness(4, 0, 6, 0) };
                number.SetBinding(WidthProperty, new System.Windows.Data.Binding(nameof(ActualWidth)) { Source = this });
                numbers.Add(line, number);
                Children.Add(number);
            }
            SetTop(number, Math.Floor(line.Bounds.Top));
        }
        var digits = numbers.Keys.Select(l => l.StartPosition.DisplayLine).DefaultIfEmpty(1).Max().ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
        Width = Math.Max(MinWidth, digits * 8 + 10);
    }
}
