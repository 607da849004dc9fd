/*
 * Yields an item's node ids lazily: the non-recursive ids first, then the recursive ones.
 */
namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal static class CallGridItemExtensions
{
    public static IEnumerable<long> GetNodeIds(this ICallGridItem item)
    {
        ArgumentNullException.ThrowIfNull(item);

        return item.NonRecursiveNodeIds.Concat(item.RecursiveNodeIds);
    }
}
