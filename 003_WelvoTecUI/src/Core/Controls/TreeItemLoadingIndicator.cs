/*
 * Declares a templated control whose single IsLoading flag lets its default style show a loading
 * state for a tree item.
 */
using WelvoTec.UI.Core.Services;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents a tree item loading indicator.
/// </summary>
internal class TreeItemLoadingIndicator : Control
{
    static TreeItemLoadingIndicator()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(TreeItemLoadingIndicator), new FrameworkPropertyMetadata(typeof(TreeItemLoadingIndicator)));
        // It can't take focus or be reached with Tab, so keyboard navigation through the tree
        // skips it.
        IsTabStopProperty.OverrideMetadata(typeof(TreeItemLoadingIndicator), new FrameworkPropertyMetadata(false));
        FocusableProperty.OverrideMetadata(typeof(TreeItemLoadingIndicator), new FrameworkPropertyMetadata(false));
    }


    /// <summary>
    /// Gets or sets whether data is loading.
    /// </summary>
    public bool IsLoading
    {
        get => (bool)GetValue(IsLoadingProperty);
        set => SetValue(IsLoadingProperty, value);
    }

    /// <summary>
    /// Defaults to false, so the indicator starts idle until a binding or a caller sets it.
    /// </summary>
    public static readonly DependencyProperty IsLoadingProperty = DependencyProperty.Register(nameof(IsLoading), typeof(bool), typeof(TreeItemLoadingIndicator), new PropertyMetadata(false));
}
