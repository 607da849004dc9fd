/*
 * Grouping with a fixed, non-null key and an editable element list.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace WelvoTec.Shared;

public class MutableGrouping<TKey, TElement>(TKey key) : Collection<TElement>, IGrouping<TKey, TElement>
{
    public TKey Key { get; } = key ?? throw new ArgumentNullException(nameof(key));
}
