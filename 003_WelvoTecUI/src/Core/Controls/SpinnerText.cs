/*
 * Declares a templated control that shows a Text string beside a spinner, taking its look from the
 * default style keyed to this type.
 */
using WelvoTec.UI.Core.Services;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents text with a spinner.
/// </summary>
internal class SpinnerText : Control
{
    static SpinnerText()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SpinnerText), new FrameworkPropertyMetadata(typeof(SpinnerText)));
        // Focus and tab stops are turned off, so keyboard navigation passes over this purely
        // visual indicator.
        FocusableProperty.OverrideMetadata(typeof(SpinnerText), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(SpinnerText), new FrameworkPropertyMetadata(false));
    }


    /// <summary>
    /// Gets or sets the text displayed.
    /// </summary>
    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public static readonly DependencyProperty TextProperty = DependencyProperty.Register(nameof(Text), typeof(string), typeof(SpinnerText), new PropertyMetadata(null));
}
