/*
 * Sorts items by before/after constraints using Actipro's OrderableHelper. Each item is wrapped in
 * a private Orderable record holding a string key, its Ordering list and the item. The wrapped
 * items are sorted, then unwrapped. AddBefore and AddAfter are chaining builders for those
 * Ordering lists.
 */
using ActiproSoftware.Text.Utility;

namespace WelvoTec.UI.Core.Helpers;

internal static class OrderableHelper
{
    public static IEnumerable<T> Sort<T>(IEnumerable<T> source, Func<T, string> keySelector, Func<T, IEnumerable<Ordering>> orderingSelector)
    {
        ArgumentNullException.ThrowIfNull(source, nameof(source));
        ArgumentNullException.ThrowIfNull(keySelector, nameof(keySelector));
        ArgumentNullException.ThrowIfNull(orderingSelector, nameof(orderingSelector));

        return ActiproSoftware.Text.Utility.OrderableHelper.Sort(source.Select(item =>
        {
            string key = keySelector(item);
            // An item with no key gets a fresh random GUID key, so it cannot collide with another
            // key and no ordering can name it.
            if (string.IsNullOrEmpty(key))
            {
                key = Guid.NewGuid().ToString();
            }

            // ToArray takes the item's orderings once, so the selector's sequence is read only
            // here and not again while sorting.
            return new Orderable<T>(key, orderingSelector(item).ToArray(), item);

        })).Select(o => o.Item);
    }

    private record Orderable<T>(string Key, IEnumerable<Ordering> Orderings, T Item) : IOrderable;

    public static ICollection<Ordering> AddBefore(this ICollection<Ordering> orderings, string key)
    {
        ArgumentNullException.ThrowIfNull(orderings, nameof(orderings));
        ArgumentException.ThrowIfNullOrEmpty(key, nameof(key));

        // Returns the same collection so calls chain, e.g. orderings.AddBefore("a").AddAfter("b")
        // adds two entries.
        orderings.Add(new Ordering(key, OrderPlacement.Before));
        return orderings;
    }

    public static ICollection<Ordering> AddAfter(this ICollection<Ordering> orderings, string key)
    {
        ArgumentNullException.ThrowIfNull(orderings, nameof(orderings));
        ArgumentException.ThrowIfNullOrEmpty(key, nameof(key));

        orderings.Add(new Ordering(key, OrderPlacement.After));
        return orderings;
    }
}
