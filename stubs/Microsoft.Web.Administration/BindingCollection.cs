// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class BindingCollection : ConfigurationElementCollectionBase<Binding>
{
    protected override string ItemTagName => "binding";
}
