// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class ApplicationPoolCollection : ConfigurationElementCollectionBase<ApplicationPool>
{
    public new ApplicationPool? this[string name] => Find("name", name);
}
