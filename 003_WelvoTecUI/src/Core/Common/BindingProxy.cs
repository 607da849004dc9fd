using System.Windows;

namespace WelvoTec.UI.Core.Common;

/// <summary>
/// Represents a proxy that can be used as binding source.
/// </summary>
internal class BindingProxy : Freezable
{
    public static readonly DependencyProperty ProxyValueProperty = DependencyProperty.Register(
        nameof(ProxyValue), typeof(object), typeof(BindingProxy), new PropertyMetadata(null));

    protected override Freezable CreateInstanceCore()
    {
        return new BindingProxy();
    }

    /// <summary>
    /// Gets or sets the proxy value.
    /// </summary>
    public object? ProxyValue
    {
        get => GetValue(ProxyValueProperty);
        set => SetValue(ProxyValueProperty, value);
    }
}
