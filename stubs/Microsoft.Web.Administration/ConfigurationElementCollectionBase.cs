// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
using System.Collections;
using System.Xml.Linq;

namespace Microsoft.Web.Administration;

/// <summary>
/// The child elements of one tag under a configuration element ("add" unless a collection says
/// otherwise), each read through CreateNewElement.
/// </summary>
public abstract class ConfigurationElementCollectionBase<T> : ConfigurationElement, IEnumerable<T>
    where T : ConfigurationElement
{
    protected virtual string ItemTagName => "add";

    public T CreateElement()
    {
        return WrapItem(new XElement(ItemTagName));
    }

    public T Add(T element)
    {
        ArgumentNullException.ThrowIfNull(element);
        Element.Add(element.Element);
        return element;
    }

    public void Remove(T element)
    {
        ArgumentNullException.ThrowIfNull(element);
        element.Element.Remove();
    }

    protected virtual T CreateNewElement(string elementTagName)
    {
        return (T)Activator.CreateInstance(typeof(T), nonPublic: true)!;
    }

    public IEnumerator<T> GetEnumerator()
    {
        return Element.Elements(ItemTagName).Select(WrapItem).ToList().GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    protected T? Find(string attributeName, string value)
    {
        return this.FirstOrDefault(e => string.Equals(e[attributeName] as string, value, StringComparison.OrdinalIgnoreCase));
    }

    private T WrapItem(XElement element)
    {
        T item = CreateNewElement(ItemTagName);
        item.Attach(element);
        return item;
    }
}
