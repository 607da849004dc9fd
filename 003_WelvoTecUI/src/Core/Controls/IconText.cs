/*
 * A lookless WPF control that exposes an image source, text, wrapping mode, gap between image and
 * text, and image size as dependency properties for its style's template to bind to. The static
 * constructor keys the default style to the control's own type, so its look comes from a style
 * keyed by IconText. It also turns off focus and tab stops by default, so the control does not
 * take keyboard focus. Each CLR property only reads or writes its dependency property and holds no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Displays an icon and formatted text in panels and other controls.
/// </summary>
internal class IconText : Control
{
    public static readonly DependencyProperty ImageSourceProperty =
        DependencyProperty.Register(nameof(ImageSource), typeof(ImageSource), typeof(IconText), new FrameworkPropertyMetadata(default(ImageSource)));

    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(IconText), new FrameworkPropertyMetadata(default(string)));

    public static readonly DependencyProperty TextWrappingProperty =
        DependencyProperty.Register(nameof(TextWrapping), typeof(TextWrapping), typeof(IconText), new FrameworkPropertyMetadata(TextWrapping.NoWrap));

    /// <summary>
    /// The gap defaults to 4. Nothing in this class applies it, so its effect depends on how the
    /// style binds it.
    /// </summary>
    public static readonly DependencyProperty ImageTextDistanceProperty =
        DependencyProperty.Register(nameof(ImageTextDistance), typeof(double), typeof(IconText), new FrameworkPropertyMetadata(4d));

    /// <summary>
    /// Width and height both default to 16 until a caller or style sets them.
    /// </summary>
    public static readonly DependencyProperty ImageWidthProperty =
        DependencyProperty.Register(nameof(ImageWidth), typeof(double), typeof(IconText), new PropertyMetadata(16.0));
    public static readonly DependencyProperty ImageHeightProperty =
        DependencyProperty.Register(nameof(ImageHeight), typeof(double), typeof(IconText), new PropertyMetadata(16.0));

    static IconText()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(IconText), new FrameworkPropertyMetadata(typeof(IconText)));
        FocusableProperty.OverrideMetadata(typeof(IconText), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(IconText), new FrameworkPropertyMetadata(false));
    }

    /// <summary>
    /// Gets or sets the image source that gets displayed beside the <see cref="IconText.Text"/>.
    /// </summary>
    /// <value>The image source.</value>
    public ImageSource? ImageSource
    {
        get => (ImageSource?)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    public string Text
    {
        // The null-forgiving operator only silences the warning. Text defaults to null, so this
        // getter returns null until a value is set.
        get => (string)GetValue(TextProperty)!;
        set => SetValue(TextProperty, value);
    }

    public TextWrapping TextWrapping
    {
        // The default is NoWrap, so long text stays on one line unless wrapping is set.
        get => (TextWrapping)GetValue(TextWrappingProperty)!;
        set => SetValue(TextWrappingProperty, value);
    }

    public double ImageTextDistance
    {
        get => (double)GetValue(ImageTextDistanceProperty)!;
        set => SetValue(ImageTextDistanceProperty, value);
    }

    public double ImageWidth
    {
        get => (double)GetValue(ImageWidthProperty);
        set => SetValue(ImageWidthProperty, value);
    }

    public double ImageHeight
    {
        get => (double)GetValue(ImageHeightProperty);
        set => SetValue(ImageHeightProperty, value);
    }
}
