/*
 * Keeps an editable list of IIS item selectors, optionally pre-filled from the profiled items of
 * IIS or IIS 10 session options, and answers whether a given site and application path is
 * selected. Lookups go through a lazily built hash set of lower-cased site/path pairs taken from
 * the application selectors. Any change to the selector collection discards that set, so the next
 * query rebuilds it from the current selectors.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal class IISProfilableItemSelection : IIISProfilableItemSelection
{
    public IISProfilableItemSelection()
    {
        // Both option constructors chain to this one, so the handler is attached before their
        // AddRange runs.
        selectors.CollectionChanged += Selectors_CollectionChanged;
    }

    public IISProfilableItemSelection(IISSessionOptions options) : this()
    {
        ArgumentNullException.ThrowIfNull(options);
        
        selectors.AddRange(options.ProfiledItems);
    } 

    public IISProfilableItemSelection(IIS10SessionOptions options)  : this()
    {
        ArgumentNullException.ThrowIfNull(options);
        
        selectors.AddRange(options.ProfiledItems);
    }
    
    /// <summary>
    /// Callers get the live collection, not a copy, so their edits raise CollectionChanged and
    /// reset the lookup cache.
    /// </summary>
    public IList<IISItemSelector> Selectors => selectors;

    public bool IsEmpty => selectors.Count == 0; 

    private readonly BindableCollection<IISItemSelector> selectors = [];

    private void Selectors_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Setting the cache to null makes the next IsApplicationSelected call rebuild it.
        selectedApplications = null;
    }

    public bool IsApplicationSelected(string siteName, string applicationPath)
    {
        ArgumentNullException.ThrowIfNull(siteName);
        ArgumentNullException.ThrowIfNull(applicationPath);

        // Only IISApplicationSelector entries feed the cache, and each contributes one pair per
        // application path. Other selector types never make an application count as selected.
        if (selectedApplications == null)
        {
            // CREATE CACHE
            selectedApplications = selectors.OfType<IISApplicationSelector>()
                .SelectMany(
                    selector => selector.ApplicationPaths, 
                    (selector, path) => new SelectedApplication(
                        selector.SiteName.ToLowerInvariant(),
                        path.ToLowerInvariant()))
                .ToHashSet();
        }

        // Both sides are lower-cased with the invariant culture, so ("Default Web Site", "/App")
        // matches a stored ("default web site", "/app").
        return selectedApplications.Contains(
            new SelectedApplication(
                siteName.ToLowerInvariant(), 
                applicationPath.ToLowerInvariant()));
    }
    
    /// <summary>
    /// A record gives value-based equality and hashing, which the HashSet lookup needs to match
    /// separately created pairs.
    /// </summary>
    private record SelectedApplication(string SiteName, string ApplicationPath);
    /// <summary>
    /// Null means the cache is not built yet.
    /// </summary>
    private HashSet<SelectedApplication>? selectedApplications;
}
