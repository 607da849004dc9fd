/*
 * Describes a selection of applications inside one named IIS site and converts it to and from its
 * serialization message. Validate fails if the site or any listed application path is missing from
 * the IIS configuration. GetApplicationPools instead skips missing entries and returns the
 * remaining applications' pool names without duplicates. FillMessage lets the base class fill the
 * message first, then stores the site name and paths in message.ApplicationSelector, and the
 * internal constructor reads them back from there.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using WelvoTec.Shared;
using WelvoTec.Foundation.Session.Serialization;
using WelvoTec.Foundation.Trigger.Rpc;

namespace WelvoTec.Foundation.Session;

/// <summary>
/// An item selector that profiles applications of a specified IIS site.
/// </summary>
public class IISApplicationSelector : IISItemSelector
{
    /// <summary>
    /// Initializes a new instance of the <see cref="IISApplicationSelector"/> class.
    /// </summary>
    public IISApplicationSelector(string siteName, IEnumerable<string> applicationPaths)
    {
        SiteName = siteName ?? throw new ArgumentNullException(nameof(siteName));
        // Only null is rejected. An empty path list is accepted: Validate then succeeds once the
        // site exists, and GetApplicationPools returns an empty set.
        ApplicationPaths = applicationPaths?.ToReadOnlyCollection() ?? throw new ArgumentNullException(nameof(applicationPaths));
    }

    internal IISApplicationSelector(IISItemSelectorMessage message)
        : base(message)
    {
        // The base constructor only null-checks the message, so this rejects messages that lack
        // the application-selector part.
        if (message.ApplicationSelector == null)
        {
            throw new ArgumentException($"{nameof(message.ApplicationSelector)} is null.", nameof(message));
        }

        var applicationPaths = message.ApplicationSelector;

        SiteName = applicationPaths.SiteName;
        ApplicationPaths = applicationPaths.ApplicationPaths.ToReadOnlyCollection();
    }

    /// <summary>
    /// Gets the name of the IIS site.
    /// </summary>
    public string SiteName { get; }

    /// <summary>
    /// Gets a list of application paths.
    /// </summary>
    public ReadOnlyCollection<string> ApplicationPaths { get; }

    public override string Title => SiteName;

    private protected override void FillMessage(IISItemSelectorMessage message)
    {
        ArgumentNullException.ThrowIfNull(message, nameof(message));

        // The base class fills its part of the message before the application-specific part is
        // attached.
        base.FillMessage(message);

        var applicationPaths = new IISApplicationSelectorMessage { SiteName = SiteName };
        applicationPaths.ApplicationPaths.AddRange(ApplicationPaths);
        message.ApplicationSelector = applicationPaths;
    }

    public override IEnumerable<string> GetApplicationPools(IISConfigurationMessage configuration)
    {
        ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));

        // Pool names are compared case-insensitively, so "DefaultAppPool" and "defaultapppool"
        // from two paths give a single entry.
        var applicationPools = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        // A missing site or application is skipped silently here; missing entries are reported
        // only by Validate.
        if (configuration.TryGetSite(SiteName, out var site))
        {
            foreach (var applicationPath in ApplicationPaths)
            {
                if (site.TryGetApplication(applicationPath, out var application))
                {
                    applicationPools.Add(application.ApplicationPoolName);
                }
            }
        }

        return applicationPools;
    }

    public override bool Validate(IISConfigurationMessage configuration, [NotNullWhen(false)] out string? errorMessage)
    {
        ArgumentNullException.ThrowIfNull(configuration, nameof(configuration));

        if (!configuration.TryGetSite(SiteName, out var site))
        {
            // A missing site and a missing application produce the same message.
            errorMessage = Strings.IISApplicationsNotFound;
            return false;
        }

        foreach (var applicationPath in ApplicationPaths)
        {
            // Stops at the first path that is not found, so later paths are not checked.
            if (!site.TryGetApplication(applicationPath, out var application))
            {
                errorMessage = Strings.IISApplicationsNotFound;
                return false;
            }
        }

        errorMessage = null;
        return true;
    }
}
