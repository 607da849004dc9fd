/*
 * Helpers that snapshot a sequence as a read-only list and find the position of the first match.
 */
using System.Collections.ObjectModel;

namespace WelvoTec.Shared;

public static class EnumerableExtensions
{
    public static ReadOnlyCollection<TSource> ToReadOnlyCollection<TSource>(this IEnumerable<TSource> source)
    {
        ArgumentNullException.ThrowIfNull(source);

        // ToArray copies the items, so later source changes don't show.
        return new(source.ToArray());
    }

    public static int IndexOf<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
    {
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(predicate);

        var index = 0;
        foreach (var element in source)
        {
            if (predicate(element))
            {
                return index;
            }
            index++;
        }
        // No match, or an empty source, gives -1.
        return -1;
    }
}
