/*
 * Pairs each browser URL with the name of the group it is listed under, and offers helpers to
 * build and sort such pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;

internal record BrowserUrlModel(string GroupName, string Url) : IBrowserUrlModel
{
	public static IEnumerable<IBrowserUrlModel> OrderByGroupThenUrl(IEnumerable<IBrowserUrlModel> models)
	{
		ArgumentNullException.ThrowIfNull(models);
		// Sorts by group, then by URL, culture-aware and ignoring case, so 'Recent' and 'recent'
		// tie on group.
		return models.OrderBy(u => u.GroupName, StringComparer.CurrentCultureIgnoreCase).ThenBy(u => u.Url, StringComparer.CurrentCultureIgnoreCase);
	}

	public static IEnumerable<IBrowserUrlModel> CreateRecent(IEnumerable<string> recentUrls)
	{
		return Create(Strings.Recent, recentUrls);
	}

	public static IEnumerable<IBrowserUrlModel> Create(string groupName, IEnumerable<string> urls)
	{
		ArgumentNullException.ThrowIfNull(groupName);
		ArgumentNullException.ThrowIfNull(urls);
		// Select is deferred, so pairs are built only when the result is enumerated, and each
		// enumeration creates new instances.
		return urls.Select(url => new BrowserUrlModel(groupName, url));
	}
}
