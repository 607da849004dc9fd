using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents an header in the <see cref="TreeListView"/> column.
/// </summary>
internal class TreeListColumnHeader : Control
{
    /// <summary>
    /// A non-focusable header that pairs header text with a description the template can present.
    /// </summary>
    static TreeListColumnHeader()
    {
        // Uses the style keyed by this type; it is excluded from focus and tab order so keyboard
        // navigation stays in the grid.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeListColumnHeader), new FrameworkPropertyMetadata(typeof(TreeListColumnHeader)));
        FocusableProperty.OverrideMetadata(typeof(TreeListColumnHeader), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(TreeListColumnHeader), new FrameworkPropertyMetadata(false));
    }


    /// <summary>
    /// Gets or sets the text of the header.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Gets or sets the description of the column.
    /// </summary>
    public object? Description
    {
        get => GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    /// <summary>
    /// Gets or sets the data template used for displaying the description of the column.
    /// </summary>
    public DataTemplate? DescriptionTemplate
    {
        get => (DataTemplate)GetValue(DescriptionTemplateProperty);
        set => SetValue(DescriptionTemplateProperty, value);
    }

    /// <summary>
    /// Gets or sets the data template selector used for displaying the description of the column.
    /// </summary>
    public DataTemplateSelector? DescriptionTemplateSelector
    {
        get => (DataTemplateSelector)GetValue(DescriptionTemplateSelectorProperty);
        set => SetValue(DescriptionTemplateSelectorProperty, value);
    }

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
        nameof(Text), typeof(string), typeof(TreeListColumnHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
        nameof(Description), typeof(object), typeof(TreeListColumnHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty DescriptionTemplateProperty = DependencyProperty.Register(
        nameof(DescriptionTemplate), typeof(DataTemplate), typeof(TreeListColumnHeader), new PropertyMetadata(null));

    public static readonly DependencyProperty DescriptionTemplateSelectorProperty = DependencyProperty.Register(
        nameof(DescriptionTemplateSelector), typeof(DataTemplateSelector), typeof(TreeListColumnHeader), new PropertyMetadata(null));
}
