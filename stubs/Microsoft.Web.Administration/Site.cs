// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

/// <summary>
/// A site: its applications are its child elements, its bindings those under "bindings".
/// </summary>
public sealed class Site : ConfigurationElement
{
    public string? Name => this["name"] as string;

    public ApplicationCollection Applications => As<ApplicationCollection>();

    public BindingCollection Bindings => (BindingCollection)GetCollection("bindings", typeof(BindingCollection));
}
