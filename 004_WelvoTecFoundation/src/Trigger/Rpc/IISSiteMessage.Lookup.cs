/*
 * Adds a case-insensitive index of the site's applications by path, so an application can be found
 * without a scan.
 */
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Trigger.Rpc;

public sealed partial class IISSiteMessage
{
    private Dictionary<string, IISApplicationMessage> applicationsByPath = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Indexes the applications by path; called by IISConfigurationMessage.RefreshLookupDictionaries.
    /// </summary>
    internal void RefreshLookupDictionaries()
    {
        // TryAdd keeps the first application for a path, so a later one whose path differs only in
        // case is ignored.
        applicationsByPath = new Dictionary<string, IISApplicationMessage>(StringComparer.OrdinalIgnoreCase);
        foreach (var application in Applications)
        {
            applicationsByPath.TryAdd(application.Path, application);
        }
    }

    public bool TryGetApplication(string applicationPath, [NotNullWhen(true)] out IISApplicationMessage? application)
    {
        // Until the first refresh the dictionary is empty, and every lookup fails.
        return applicationsByPath.TryGetValue(applicationPath, out application);
    }
}
