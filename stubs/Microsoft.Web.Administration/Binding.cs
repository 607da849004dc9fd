// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class Binding : ConfigurationElement
{
    public string Protocol => this["protocol"] as string ?? string.Empty;

    public string BindingInformation => this["bindingInformation"] as string ?? string.Empty;
}
