// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class ApplicationCollection : ConfigurationElementCollectionBase<Application>
{
    protected override string ItemTagName => "application";
}
