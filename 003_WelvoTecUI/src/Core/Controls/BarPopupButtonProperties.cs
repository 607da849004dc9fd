using ActiproSoftware.Windows.Controls.Bars;

using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents the properties of a <see cref="BarPopupButton"/> control.
/// </summary>
internal static class BarPopupButtonProperties
{
    /// <summary>
    /// Gets a value indicating the key of the small image source.
    /// </summary>
    public static readonly DependencyProperty SmallImageSourceKeyProperty = DependencyProperty.RegisterAttached("SmallImageSourceKey", typeof(object), typeof(BarPopupButtonProperties), new PropertyMetadata(null, OnSmallImageSourceKeyChanged));

    /// <summary>
    /// Gets the key of the small image source.
    /// </summary>
    /// <param name="button">The button to get the key from.</param>
    /// <returns>The key of the small image source.</returns>
    public static object GetSmallImageSourceKey(BarPopupButton button) => button.GetValue(SmallImageSourceKeyProperty);

    /// <summary>
    /// Sets the key of the small image source.
    /// </summary>
    /// <param name="button">The button to set the key on.</param>
    /// <param name="value">The value to set the key to.</param>
    public static void SetSmallImageSourceKey(BarPopupButton button, object value) => button.SetValue(SmallImageSourceKeyProperty, value);

    /// <summary>
    /// Called when the small image source key changes.
    /// </summary>
    /// <param name="d">The dependency object.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> object.</param>
    private static void OnSmallImageSourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The cast throws if the property is attached to anything but a BarPopupButton.
        var button = (BarPopupButton)d;

        // A resource reference rather than a one-time lookup, so the image follows theme changes
        // to the keyed resource.
        if (e.NewValue != null)
            button.SetResourceReference(BarPopupButton.SmallImageSourceProperty, e.NewValue);
        else
            button.SmallImageSource = null!;
    }
}
