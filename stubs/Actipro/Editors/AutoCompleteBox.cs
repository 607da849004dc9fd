// Stand-in for ActiproSoftware's AutoCompleteBox: an editable text box with a drop-down of
// ItemsSource; typing raises TextChanged (Text), choosing an item raises TextChanged (Chosen) and
// Submitted (Chosen), Enter raises Submitted (Submitted); the clear button empties the text.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.Editors;

public class AutoCompleteBox : Control
{
    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(AutoCompleteBox), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

    public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
        nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null));

    public static readonly DependencyProperty HasClearButtonProperty = DependencyProperty.Register(
        nameof(HasClearButton), typeof(bool), typeof(AutoCompleteBox), new FrameworkPropertyMetadata(false));

    public static readonly DependencyProperty MinCharacterCountToOpenPopupProperty = DependencyProperty.Register(
        nameof(MinCharacterCountToOpenPopup), typeof(int), typeof(AutoCompleteBox), new FrameworkPropertyMetadata(1));

    private AutoCompleteBoxChangeReason changeReason = AutoCompleteBoxChangeReason.Text;

    public AutoCompleteBox()
    {
        var combo = new FrameworkElementFactory(typeof(ComboBox));
        combo.SetValue(ComboBox.IsEditableProperty, true);
        combo.SetBinding(ComboBox.TextProperty, new Binding(nameof(Text)) { RelativeSource = RelativeSource.TemplatedParent, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemsSource)) { RelativeSource = RelativeSource.TemplatedParent });
        combo.AddHandler(System.Windows.Controls.Primitives.Selector.SelectionChangedEvent, new SelectionChangedEventHandler(Combo_SelectionChanged));
        var clear = new FrameworkElementFactory(typeof(Button));
        clear.SetValue(ContentControl.ContentProperty, "\u00D7");
        clear.SetValue(DockPanel.DockProperty, Dock.Right);
        clear.SetBinding(VisibilityProperty, new Binding(nameof(HasClearButton)) { RelativeSource = RelativeSource.TemplatedParent, Converter = new BooleanToVisibilityConverter() });
        clear.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Text = string.Empty));
        var root = new FrameworkElementFactory(typeof(DockPanel));
        root.AppendChild(clear);
        root.AppendChild(combo);
        Template = new ControlTemplate(typeof(AutoCompleteBox)) { VisualTree = root };
    }

    public event EventHandler<AutoCompleteBoxEventArgs>? TextChanged;

    public event EventHandler<AutoCompleteBoxEventArgs>? Submitted;

    public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }

    public IEnumerable? ItemsSource { get => (IEnumerable?)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }

    public bool HasClearButton { get => (bool)GetValue(HasClearButtonProperty); set => SetValue(HasClearButtonProperty, value); }

    /// <summary>Kept for markup; the stand-in's drop-down opens only on request.</summary>
    public int MinCharacterCountToOpenPopup { get => (int)GetValue(MinCharacterCountToOpenPopupProperty); set => SetValue(MinCharacterCountToOpenPopupProperty, value); }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        base.OnPreviewKeyDown(e);
        if (e.Key == Key.Enter)
        {
            Submitted?.Invoke(this, new AutoCompleteBoxEventArgs(Text ?? string.Empty, AutoCompleteBoxChangeReason.Submitted));
            e.Handled = true;
        }
    }

    private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (e.AddedItems.Count == 1 && e.AddedItems[0]?.ToString() is { } chosen)
        {
            changeReason = AutoCompleteBoxChangeReason.Chosen;
            Text = chosen;
            changeReason = AutoCompleteBoxChangeReason.Text;
            Submitted?.Invoke(this, new AutoCompleteBoxEventArgs(chosen, AutoCompleteBoxChangeReason.Chosen));
        }
    }

    private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var box = (AutoCompleteBox)d;
        box.TextChanged?.Invoke(box, new AutoCompleteBoxEventArgs((string?)e.NewValue ?? string.Empty, box.changeReason));
    }
}
