/*
 * Turns an IIS Express site from Microsoft.Web.Administration into a list item holding its name
 * and one browser URL for each binding and application pair. Any pair the helper cannot turn into
 * a URI is dropped.
 */
using Microsoft.Web.Administration;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using System.Collections.Immutable;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class SiteItem : ISiteItem
{
    public SiteItem(Site site)
    {
        ArgumentNullException.ThrowIfNull(site);

        SiteName = site.Name;

        var urls = CreateBrowserUrls(site);

        // The lazy iterator is materialised here, so the site and its bindings are not read after
        // the server manager that supplied them is disposed.
        BrowserUrls = urls.ToImmutableArray();
    }

    public string SiteName { get; }

    public IReadOnlyList<IBrowserUrlModel> BrowserUrls { get; }

    private static IEnumerable<IBrowserUrlModel> CreateBrowserUrls(Site site)
    {
        foreach (var binding in site.Bindings)
        {
            var protocol = binding.Protocol;
            var bindingInfo = binding.BindingInformation;

            // For example, two bindings with applications at / and /api give up to four URLs,
            // grouped by binding.
            foreach (var app in site.Applications)
            {
                var applicationPath = app.Path;

                var success = BrowserUrlHelper.TryCreateUri(protocol, bindingInfo, 
                    applicationPath, out var uri);

                if (!success)
                    continue;

                yield return new BrowserUrlModel(site.Name, uri!.ToString());
            }
        }
    }
}
