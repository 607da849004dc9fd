using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Views;
using System.Windows;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS.Items;

/// <summary>
/// Represents an item displaying an IIS website.
/// </summary>
internal class IISSiteItem : IISProfilableItem
{
    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="IISSiteItem"/> class.
    /// </summary>
    /// <param name="site">
    /// An object containing the site specific information received from the profiling agent via RPC.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="site"/> is <see langword="null"/>.
    /// </exception>
    public IISSiteItem(IISSiteMessage site) : base(CreateItems(site ?? throw new ArgumentNullException(nameof(site))))
    {
        // The null check in the base-constructor call runs before CreateItems, so a null site
        // throws ArgumentNullException rather than a NullReferenceException.
        SiteName = site.Name;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the name of the site.
    /// </summary>
    public string SiteName { get; }

    /// <inheritdoc/>
    public override string Name => SiteName;

    /// <inheritdoc/>
    public override ResourceKey Icon => SessionConfiguratorResourceKeys.IISSiteItemIcon;

    #endregion

    #region Private Methods

    /// <summary>
    /// Creates the child items for the specified site.
    /// </summary>
    /// <param name="site">
    /// An object containing the site specific information received from the profiling agent via RPC.
    /// </param>
    /// <returns>
    /// The child items created.
    /// </returns>
    private static IEnumerable<IIISProfilableItem> CreateItems(IISSiteMessage site)
    {
        // Children are sorted by path, ignoring case, in the current culture; for example "/Shop"
        // sorts before "/api2" only if the culture orders them that way, and "/a" and "/A" sit
        // together.
        return site.Applications
                   .Select(a => new IISApplicationItem(site, a))
                   .OrderBy(i => i.Path, StringComparer.CurrentCultureIgnoreCase);
    }

    #endregion

    #region Public Methods

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="selection"/> is <see langword="null"/>.
    /// </exception>
    public override void GetSelection(IIISProfilableItemSelection selection)
    {
        ArgumentNullException.ThrowIfNull(selection);
        // Only fully checked applications count; unchecked (false) and indeterminate (null)
        // children are both left out.
        var applications = (from i in Items.OfType<IISApplicationItem>()
                            where i.IsChecked is not null && i.IsChecked.Value
                            select i.Path).ToList();
        // A site with no checked application adds no selector at all, rather than an empty one.
        if (applications.Count > 0)
        {
            var selector = new IISApplicationSelector(SiteName, applications);
            selection.Selectors.Add(selector);
        }
    }

    /// <inheritdoc/>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="selection"/> is <see langword="null"/>.
    /// </exception>
    public override void SetSelection(IIISProfilableItemSelection selection)
    {
        ArgumentNullException.ThrowIfNull(selection);
        // Every application is set explicitly, so applications missing from the selection end up
        // cleared as well as selected ones set.
        foreach (var application in Items.OfType<IISApplicationItem>())
        {
            application.IsChecked = selection.IsApplicationSelected(SiteName, application.Path);
        }
    }

    #endregion
}
