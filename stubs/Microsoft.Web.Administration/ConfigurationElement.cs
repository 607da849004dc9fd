// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
using System.Xml.Linq;

namespace Microsoft.Web.Administration;

/// <summary>
/// One element of the configuration file; its attributes read and write as strings.
/// </summary>
public class ConfigurationElement
{
    internal XElement Element { get; private set; } = null!;

    public object? this[string attributeName]
    {
        get => Element.Attribute(attributeName)?.Value;
        set => Element.SetAttributeValue(attributeName, value);
    }

    /// <summary>
    /// The child element of that name (made when missing) as a collection of the given type.
    /// </summary>
    public ConfigurationElement GetCollection(string collectionName, Type collectionType)
    {
        ArgumentNullException.ThrowIfNull(collectionName);
        ArgumentNullException.ThrowIfNull(collectionType);

        var collection = (ConfigurationElement)Activator.CreateInstance(collectionType, nonPublic: true)!;
        collection.Element = ServerManager.GetOrAdd(Element, collectionName);
        return collection;
    }

    internal static T Wrap<T>(XElement element)
        where T : ConfigurationElement, new()
    {
        return new T { Element = element };
    }

    /// <summary>
    /// This same element, seen as a collection of its own children.
    /// </summary>
    internal T As<T>()
        where T : ConfigurationElement, new()
    {
        return Wrap<T>(Element);
    }

    internal void Attach(XElement element) => Element = element;
}
