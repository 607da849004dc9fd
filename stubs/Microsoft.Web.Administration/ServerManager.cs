// Stand-in for IIS's Microsoft.Web.Administration (not served): works on an applicationHost.config file; it finds no IIS here.
using System.Xml.Linq;

namespace Microsoft.Web.Administration;

/// <summary>
/// Opens an applicationHost.config (by default IIS's own), gives its sites and application pools,
/// and writes changes back with CommitChanges. A missing file reads as an empty configuration.
/// </summary>
public sealed class ServerManager : IDisposable
{
    private readonly string applicationHostConfigurationPath;
    private readonly XDocument document;

    public ServerManager()
        : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "inetsrv", "config", "applicationHost.config"))
    {
    }

    public ServerManager(string applicationHostConfigurationPath)
    {
        this.applicationHostConfigurationPath = applicationHostConfigurationPath ?? throw new ArgumentNullException(nameof(applicationHostConfigurationPath));
        document = File.Exists(applicationHostConfigurationPath)
            ? XDocument.Load(applicationHostConfigurationPath)
            : new XDocument(new XElement("configuration"));
        XElement applicationHost = GetOrAdd(document.Root!, "system.applicationHost");
        Sites = ConfigurationElement.Wrap<SiteCollection>(GetOrAdd(applicationHost, "sites"));
        ApplicationPools = ConfigurationElement.Wrap<ApplicationPoolCollection>(GetOrAdd(applicationHost, "applicationPools"));
    }

    public SiteCollection Sites { get; }

    public ApplicationPoolCollection ApplicationPools { get; }

    public void CommitChanges() => document.Save(applicationHostConfigurationPath);

    public void Dispose()
    {
    }

    internal static XElement GetOrAdd(XElement parent, string name)
    {
        XElement? child = parent.Element(name);
        if (child == null)
        {
            child = new XElement(name);
            parent.Add(child);
        }

        return child;
    }
}
