/*
 * Walks the IIS item tree to read or apply a selection. Each recursive helper handles an item
 * before its children, depth first, and passes one shared selection object through the whole tree,
 * so every node writes into or reads from the same instance.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;

internal static class ProfilableItemExtensions
{
    public static IIISProfilableItemSelection GetSelection(
        this IIISProfilableItemSelectorModel selector)
    {
        ArgumentNullException.ThrowIfNull(selector, nameof(selector));

        // With no tree loaded, the result is a new empty selection rather than null.
        return selector.RootItem?.GetSelectionRecursively() ?? new IISProfilableItemSelection();
    }

    public static IIISProfilableItemSelection GetSelectionRecursively(
        this IIISProfilableItem item)
    {
        ArgumentNullException.ThrowIfNull(item, nameof(item));

        var selection = new IISProfilableItemSelection();
        item.GetSelectionRecursively(selection);

        return selection;
    }

    public static void GetSelectionRecursively(
        this IIISProfilableItem item,
        IIISProfilableItemSelection selection)
    {
        ArgumentNullException.ThrowIfNull(item, nameof(item));
        ArgumentNullException.ThrowIfNull(selection, nameof(selection));

        // The parent is handled first, then the children in the order of Items, all adding to the
        // same selection instance.
        item.GetSelection(selection);

        foreach (var childItem in item.Items)
        {
            childItem.GetSelectionRecursively(selection);
        }
    }

    public static void SetSelectionRecursively(
        this IIISProfilableItem item,
        IIISProfilableItemSelection selection)
    {
        ArgumentNullException.ThrowIfNull(item, nameof(item));
        ArgumentNullException.ThrowIfNull(selection, nameof(selection));

        // The same selection instance reaches every node without being copied, visited in the same
        // order as GetSelectionRecursively.
        item.SetSelection(selection);
        
        foreach (var childItem in item.Items)
        {
            childItem.SetSelectionRecursively(selection);
        }
    }
}
