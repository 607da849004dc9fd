/*
 * An attached property that lets an Image take its Source from a resource key. A non-null key
 * installs a dynamic resource reference, so the image follows later changes to the resource under
 * that key. Setting the key to null clears the source.
 */
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Core.Controls;

internal static class ImageProperties
{
    public static readonly DependencyProperty SourceKeyProperty =
        DependencyProperty.RegisterAttached("SourceKey", typeof(object), typeof(ImageProperties), new PropertyMetadata(null, OnSourceKeyChanged));

    private static void OnSourceKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // The direct cast throws if the property is attached to anything other than an Image.
        var image = (Image)d;
        if (e.NewValue != null)
        {
            image.SetResourceReference(Image.SourceProperty, e.NewValue);
        }
        else
        {
            image.Source = null;
        }
    }

    public static object? GetSourceKey(Image image)
    {
        return image.GetValue(SourceKeyProperty);
    }

    public static void SetSourceKey(Image image, object? value)
    {
        image.SetValue(SourceKeyProperty, value);
    }
}
