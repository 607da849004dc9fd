// Stand-in for IIS's Microsoft.Web (not served): it finds no IIS Express here.
namespace Microsoft.Web.VersionManager;

public sealed class IisExpressVersion : IisVersion
{
    public IisExpressVersion(string defaultConfigurationPath)
    {
        DefaultConfigurationPath = defaultConfigurationPath;
    }

    public string DefaultConfigurationPath { get; }
}
