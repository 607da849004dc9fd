/*
 * Represents one IIS application under a site in the profilable tree. It adds nothing to a
 * selection and offers a browser URL for each site binding that can be combined with the
 * application path into a URI.
 */
using System.Windows;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Views;
using BrowserUrlHelper = WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.BrowserUrlHelper;
using BrowserUrlModel = WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.BrowserUrlModel;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS.Items;

internal class IISApplicationItem : IISProfilableItem
{
    /// <summary>
    /// Kept so URLs can be built from the site's bindings and grouped under the site's name.
    /// </summary>
    private readonly IISSiteMessage site;

    public IISApplicationItem(IISSiteMessage site, IISApplicationMessage application)
    {
        ArgumentNullException.ThrowIfNull(application, nameof(application));

        this.site = site ?? throw new ArgumentNullException(nameof(site));

        Path = application.Path;
    }

    public string Path { get; }

    public override string Name => Path;

    public override ResourceKey Icon => SessionConfiguratorResourceKeys.IISApplicationItemIcon;

    /// <summary>
    /// Empty: an application contributes no selectors and reads none back, though the recursive
    /// helpers still visit it.
    /// </summary>
    public override void GetSelection(IIISProfilableItemSelection selection)
    {
    }

    public override void SetSelection(IIISProfilableItemSelection selection)
    {
    }

    /// <summary>
    /// Lazy, so each enumeration walks the bindings again. Bindings rejected by TryCreateUri are
    /// skipped, so a site with two bindings can yield zero, one or two URLs, each grouped under the
    /// site name.
    /// </summary>
    public override IEnumerable<IBrowserUrlModel> GetBrowserUrls()
    {
        foreach (var binding in site.Bindings)
        {
            if (BrowserUrlHelper.TryCreateUri(
                binding.Protocol,
                binding.BindingInformation,
                Path,
                out var uri))
            {
                yield return new BrowserUrlModel(site.Name, uri.ToString());
            }
        }
    }
}
