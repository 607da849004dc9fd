// Stand-in for ActiproSoftware's IList extension methods.
namespace ActiproSoftware.Windows.Extensions;

public static class ListExtensions
{
    public static void AddRange<T>(this IList<T> list, IEnumerable<T> items)
    {
        ArgumentNullException.ThrowIfNull(list);
        ArgumentNullException.ThrowIfNull(items);
        foreach (var item in items.ToList())
        {
            list.Add(item);
        }
    }

    public static void InsertRange<T>(this IList<T> list, int index, IEnumerable<T> items)
    {
        ArgumentNullException.ThrowIfNull(list);
        ArgumentNullException.ThrowIfNull(items);
        foreach (var item in items.ToList())
        {
            list.Insert(index++, item);
        }
    }
}
