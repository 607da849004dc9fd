using WelvoTec.UI.Core.Collections;

namespace WelvoTec.UI.Core.Helpers;

internal static class CollectionExtensions
{
    /// <summary>
    /// Adds the elements of the specified collection to the end of the <see cref="ICollection{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    /// <param name="collection">The collection to which to add the items.</param>
    /// <param name="items">The items to add.</param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when <paramref name="collection"/> or <paramref name="items"/> is <c>null</c>.
    /// </exception>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(items);

        // Adds one by one, so an observable collection raises one notification per item.
        foreach (var item in items)
            collection.Add(item);
    }

    /// <summary>
    /// Resets the collection by clearing it and adding the specified items.
    /// </summary>
    /// <typeparam name="T">The type of elements in the collection.</typeparam>
    /// <param name="collection">The collection to reset.</param>
    /// <param name="items">The items to add to the collection.</param>
    /// <exception cref="ArgumentNullException">
    /// Thrown when <paramref name="collection"/> or <paramref name="items"/> is <c>null</c>.
    /// </exception>
    public static void Reset<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        ArgumentNullException.ThrowIfNull(collection);
        ArgumentNullException.ThrowIfNull(items);

        // less notifications when using observable list
        if (collection is IBindableList<T> list)
        {
            using (list.DeferNotifications())
            {
                list.Clear();
                list.AddRange(items);
            }

            // Return here so the items are not added a second time through the general path.
            return;
        }

        // A plain collection notifies for the clear and for each added item.
        collection.Clear();
        collection.AddRange(items);
    }
}
