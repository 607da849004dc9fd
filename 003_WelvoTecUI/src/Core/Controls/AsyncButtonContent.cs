using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents a <see cref="ButtonBase"/> control that contains one or more resources.
/// </summary>
[TemplatePart(Name = "PART_ContentPresenter", Type = typeof(ContentPresenter))]
[TemplatePart(Name = "PART_Busy", Type = typeof(ContentControl))]
[TemplatePart(Name = "PART_Error", Type = typeof(ContentControl))]
internal class AsyncButtonContent : ContentControl
{
    /// <summary>
    /// Gets a value indicating whether the command is being executed.
    /// </summary>
    public static readonly DependencyProperty IsExecutingProperty = DependencyProperty.Register(
        nameof(IsExecuting),
        typeof(bool),
        typeof(AsyncButtonContent),
        new PropertyMetadata(false));

    /// <summary>
    /// Initializes the <see cref="AsyncButtonContent" /> class.
    /// </summary>
    static AsyncButtonContent()
    {
        // Points the default style at this type so the control's template, with its busy and error
        // parts, is looked up under this type.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(AsyncButtonContent), new FrameworkPropertyMetadata(typeof(AsyncButtonContent)));
        // The content is not focusable and not a tab stop, so keyboard focus stays on the hosting
        // button.
        FocusableProperty.OverrideMetadata(typeof(AsyncButtonContent), new FrameworkPropertyMetadata(false));
        IsTabStopProperty.OverrideMetadata(typeof(AsyncButtonContent), new FrameworkPropertyMetadata(false));
    }

    /// <summary>
    /// Gets a value indicating whether the command is being executed.
    /// </summary>
    public bool IsExecuting
    {
        get => (bool)GetValue(IsExecutingProperty);
        set => SetValue(IsExecutingProperty, value);
    }
}
