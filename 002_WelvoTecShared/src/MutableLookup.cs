/*
 * Lookup whose groups live in a keyed collection indexed by each group's key, so elements can be
 * added after creation. Add(key, item) goes through GetOrCreateGrouping, which reuses an existing
 * group or appends a new one. Null keys are rejected.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace WelvoTec.Shared;

public class MutableLookup<TKey, TElement> : KeyedCollection<TKey, MutableGrouping<TKey, TElement>>, ILookup<TKey, TElement>
{
    public MutableLookup()
    {
    }

    public MutableLookup(IEqualityComparer<TKey> comparer) : base(comparer)
    {
    }

    protected override TKey GetKeyForItem(MutableGrouping<TKey, TElement> item)
    {
        ArgumentNullException.ThrowIfNull(item);

        return item.Key;
    }

    /// <summary>
    /// Through ILookup, an unknown key yields an empty sequence instead of throwing.
    /// </summary>
    IEnumerable<TElement> ILookup<TKey, TElement>.this[TKey key] => key is not null
        ? TryGetValue(key, out var grouping) ? grouping : []
        : throw new ArgumentNullException(nameof(key));

    IEnumerator<IGrouping<TKey, TElement>> IEnumerable<IGrouping<TKey, TElement>>.GetEnumerator() => GetEnumerator();

    public void Add(TKey key, TElement item)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        GetOrCreateGrouping(key).Add(item);
    }

    public MutableGrouping<TKey, TElement> GetOrCreateGrouping(TKey key)
    {
        if (key is null)
        {
            throw new ArgumentNullException(nameof(key));
        }

        if (!TryGetValue(key, out var grouping))
        {
            grouping = new(key);
            // Adding the group registers it under its Key through GetKeyForItem.
            Add(grouping);
        }
        return grouping;
    }

    bool ILookup<TKey, TElement>.Contains(TKey key) => Contains(key);
}
