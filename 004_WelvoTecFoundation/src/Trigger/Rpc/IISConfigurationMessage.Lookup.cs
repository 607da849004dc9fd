using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Trigger.Rpc;

public sealed partial class IISConfigurationMessage
{
    private Dictionary<string, IISSiteMessage> sitesByName = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Indexes the sites by name, and each site's applications by path (both ignoring case, as
    /// IIS does); TryGetSite and TryGetApplication see the configuration as of the last call.
    /// </summary>
    public void RefreshLookupDictionaries()
    {
        sitesByName = new Dictionary<string, IISSiteMessage>(StringComparer.OrdinalIgnoreCase);
        foreach (var site in Sites)
        {
            sitesByName.TryAdd(site.Name, site);
            site.RefreshLookupDictionaries();
        }
    }

    public bool TryGetSite(string siteName, [NotNullWhen(true)] out IISSiteMessage? site)
    {
        return sitesByName.TryGetValue(siteName, out site);
    }
}
