/*
 * Defines a header user control that exposes Text and Description as string dependency properties,
 * which XAML can bind or style.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.CallGrid.Views;

internal partial class TimeHeader : UserControl
{
    /// <summary>
    /// No metadata is registered, so Text and Description both start as null until they are set.
    /// </summary>
    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(
            nameof(Text),
            typeof(string),
            typeof(TimeHeader));

    public static readonly DependencyProperty DescriptionProperty =
        DependencyProperty.Register(
            nameof(Description),
            typeof(string),
            typeof(TimeHeader));

    public TimeHeader()
    {
        InitializeComponent();
    }

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }
}
