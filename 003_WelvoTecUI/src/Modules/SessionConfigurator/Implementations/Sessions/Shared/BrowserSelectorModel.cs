/*
 * Lists the installed browsers sorted by display name, ignoring case in the current culture, and
 * selects the first one, or none if the list is empty. SelectOrClear matches the canonical name
 * exactly and clears the selection when nothing matches.
 */
using System;
using System.Linq;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;

internal class BrowserSelectorModel : SelectorModel<IBrowserInfo>, IBrowserSelectorModel
{
	public BrowserSelectorModel(IBrowserService browserService)
	{
		ArgumentNullException.ThrowIfNull(browserService);

		var browsers = browserService.GetInstalledBrowsers().OrderBy(b => b.DisplayName, StringComparer.CurrentCultureIgnoreCase);
		
		Items.AddRange(browsers);

		SelectedItem = Items.FirstOrDefault();
	}

	public void SelectOrClear(string canonicalBrowserName)
	{
		SelectedItem = Items.FirstOrDefault(i => i.CanonicalName == canonicalBrowserName);
	}
}
