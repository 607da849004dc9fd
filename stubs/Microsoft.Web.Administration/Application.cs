// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
namespace Microsoft.Web.Administration;

/// <summary>
/// An application of a site: its virtual directories are its child elements.
/// </summary>
public sealed class Application : ConfigurationElement
{
    public string? Path => this["path"] as string;

    public string? ApplicationPoolName => this["applicationPool"] as string;

    public VirtualDirectoryCollection VirtualDirectories => As<VirtualDirectoryCollection>();
}
