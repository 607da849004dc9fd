// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class SiteCollection : ConfigurationElementCollectionBase<Site>
{
    protected override string ItemTagName => "site";

    public new Site? this[string name] => Find("name", name);
}
