/*
 * Keeps a list ordered most-recent-first: the item is inserted at, or moved to, the front, and the
 * list is trimmed from the end down to maxCount.
 */
using System.Collections.ObjectModel;

namespace WelvoTec.UI.Core.Helpers;

internal static class RecentHelper
{
    public static void AddRecent<T>(this IList<T> items, T item, int maxCount)
    {
        ArgumentNullException.ThrowIfNull(items, nameof(items));
        ArgumentOutOfRangeException.ThrowIfNegative(maxCount, nameof(maxCount));

        // For an ObservableCollection, Move raises one move notification instead of a remove and
        // an add. An item that is already first is left untouched.
        if (items is ObservableCollection<T> observableItems)
        {
            int index = observableItems.IndexOf(item);
            if (index == -1)
            {
                observableItems.Insert(0, item);
            }
            else if (index != 0)
            {
                observableItems.Move(index, 0);
            }
        }
        else
        {
            items.Remove(item);
            items.Insert(0, item);
        }

        // For example, with maxCount 3 and items [a,b,c], adding d gives [d,a,b,c] and then drops
        // c. A maxCount of 0 empties the list.
        while (items.Count > maxCount)
        {
            items.RemoveAt(items.Count - 1);
        }
    }
}
