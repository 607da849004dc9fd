/*
 * Loads the IIS item tree asynchronously and returns its root node.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

internal interface IIISProfilableItemService
{
  Task<IIISProfilableItem> GetItemsAsync(CancellationToken cancellationToken = default);
}
