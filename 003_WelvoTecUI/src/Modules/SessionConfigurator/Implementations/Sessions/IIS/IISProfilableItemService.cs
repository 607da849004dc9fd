/*
 * Loads the IIS configuration through a trigger client with elevated privileges and turns it into
 * a tree of profilable items. The tree is an expanded "Root" group holding one expanded Sites
 * group. That group holds one item per configured site, sorted by name, case-insensitively, in the
 * current culture.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelvoTec.Foundation.Trigger;
using WelvoTec.Foundation.Trigger.Rpc;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS.Items;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal class IISProfilableItemService : IIISProfilableItemService
{
    private readonly ITriggerService triggerService;

    public IISProfilableItemService(ITriggerService triggerService)
    {
        this.triggerService = triggerService ?? throw new System.ArgumentNullException(nameof(triggerService));
    }

    public async Task<IIISProfilableItem?> GetItemsAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
        IISConfigurationMessage iisConfiguration;
        // The client is disposed asynchronously before the tree is built, so only the
        // configuration message outlives it.
        await using (var client = await triggerService.CreateClientAsync(TriggerFlags.ElevatedPrivileges, cancellationToken))
        {
            iisConfiguration = await client.GetIISConfigurationAsync(cancellationToken);
        }
        
        return new IISProfilableGroup(
                "Root", 
                [
                    CreateSitesItem(iisConfiguration)
                ])
            {
                IsExpanded = true
            };
    }

    private IIISProfilableItem CreateSitesItem(IISConfigurationMessage iisConfiguration)
    {
        // OrderBy is deferred, so sorting happens when the group enumerates the sequence. Names
        // "beta" and "Alpha" come out as "Alpha", "beta".
        IOrderedEnumerable<IISSiteItem> list = iisConfiguration.Sites.Select(s => new IISSiteItem(s)).OrderBy(i => i.Name, StringComparer.CurrentCultureIgnoreCase);
        
        return new IISProfilableGroup(UI.Strings.Sites, list)
        {
            IsExpanded = true
        };
    }
}
