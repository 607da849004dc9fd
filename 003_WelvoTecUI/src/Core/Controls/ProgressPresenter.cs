/*
 * A lookless control that exposes an IProgressInfo and a text alignment for its style to bind to.
 * Like the other presenters, it keys its default style to its own type and is not focusable or a
 * tab stop by default.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Controls;

internal class ProgressPresenter : Control
{
    /// <summary>
    /// Progress defaults to null.
    /// </summary>
    public static readonly DependencyProperty ProgressProperty =
        DependencyProperty.Register(nameof(Progress), typeof(IProgressInfo), typeof(ProgressPresenter), new PropertyMetadata(null));

    /// <summary>
    /// Text alignment defaults to Left unless a caller or style overrides it.
    /// </summary>
    public static readonly DependencyProperty TextAlignmentProperty =
        DependencyProperty.Register(nameof(TextAlignment), typeof(TextAlignment), typeof(ProgressPresenter), new PropertyMetadata(TextAlignment.Left));

    static ProgressPresenter()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ProgressPresenter), new FrameworkPropertyMetadata(typeof(ProgressPresenter)));
        FocusableProperty.OverrideMetadata(typeof(ProgressPresenter), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(ProgressPresenter), new FrameworkPropertyMetadata(false));
    }

    public IProgressInfo Progress
    {
        // The null-forgiving cast can still yield null before a Progress value is assigned.
        get => (IProgressInfo)GetValue(ProgressProperty)!;
        set => SetValue(ProgressProperty, value);
    }

    public TextAlignment TextAlignment
    {
        get => (TextAlignment)GetValue(TextAlignmentProperty)!;
        set => SetValue(TextAlignmentProperty, value);
    }
}
