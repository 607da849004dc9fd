/*
 * Chaining helpers that append SortDescription entries to a list and return the list as its own
 * type T. For example, list.Add("Name").AddDescending("Size") sorts by Name ascending, then by
 * Size descending.
 */
using System.ComponentModel;

namespace WelvoTec.UI.Core.Helpers;

internal static class SortDescriptionExtensions
{
    public static T Add<T>(this T list, string propertyName) where T : IList<SortDescription> => list.Add(propertyName, ListSortDirection.Ascending);

    public static T AddDescending<T>(this T list, string propertyName) where T : IList<SortDescription> => list.Add(propertyName, ListSortDirection.Descending);

    public static T Add<T>(this T list, string propertyName, ListSortDirection direction) where T : IList<SortDescription>
    {
        if (list == null)
        {
            throw new ArgumentNullException(nameof(list));
        }
        ArgumentNullException.ThrowIfNull(propertyName, nameof(propertyName));

        list.Add(new SortDescription(propertyName, direction));
        return list;
    }
}
