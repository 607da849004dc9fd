// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

public sealed class VirtualDirectoryCollection : ConfigurationElementCollectionBase<VirtualDirectory>
{
    protected override string ItemTagName => "virtualDirectory";

    public new VirtualDirectory? this[string path] => Find("path", path);
}
