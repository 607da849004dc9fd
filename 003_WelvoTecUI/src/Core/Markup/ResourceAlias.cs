using System.Windows;
using System.Windows.Markup;

namespace WelvoTec.UI.Core.Markup;

/// <summary>
/// Provides access to an existing resource.
/// </summary>
/// <remarks>
/// Allows you to alias existing resources to avoid cascading resource changes to different styles
/// when the base resources change. Allows to use the resources of a different resource source
/// without having to redefine the exact path and keys.
/// </remarks>
[MarkupExtensionReturnType(typeof(object))]
internal class ResourceAlias : MarkupExtension
{
    /// <summary>
    /// Gets or sets the resource key.
    /// </summary>
    /// <value>The resource key.</value>
    public object? ResourceKey
    {
        get;
        set;
    }

    /// <summary>
    /// Returns the resource for the resource key.
    /// </summary>
    /// <param name="serviceProvider">Object that can provide services for the markup extension.</param>
    /// <returns>The resource or <see langword="null" />.</returns>
    public override object? ProvideValue(IServiceProvider serviceProvider)
    {
        // A missing key yields null instead of throwing, so an unset alias leaves the property
        // unset.
        if (ResourceKey == null)
            return null;

        // Looks up only application-level resources, not the resources of the element that uses
        // the alias; a missing key yields null.
        return Application.Current.TryFindResource(ResourceKey);
    }
}
