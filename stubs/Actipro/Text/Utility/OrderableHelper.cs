// Stand-in for ActiproSoftware's OrderableHelper: sorts items so that each ordering constraint
// between present keys holds (a stable topological sort; constraints in a cycle are dropped).
namespace ActiproSoftware.Text.Utility;

public static class OrderableHelper
{
    public static IEnumerable<T> Sort<T>(IEnumerable<T> items) where T : IOrderable
    {
        ArgumentNullException.ThrowIfNull(items);
        var list = items.ToList();
        var indexByKey = new Dictionary<string, int>();
        for (var i = 0; i < list.Count; i++)
        {
            indexByKey.TryAdd(list[i].Key, i);
        }

        // before[i] holds the items that must come before item i.
        var before = list.Select(_ => new HashSet<int>()).ToArray();
        for (var i = 0; i < list.Count; i++)
        {
            foreach (var ordering in list[i].Orderings)
            {
                if (indexByKey.TryGetValue(ordering.Key, out var other) && other != i)
                {
                    if (ordering.Placement == OrderPlacement.Before)
                    {
                        before[other].Add(i);
                    }
                    else
                    {
                        before[i].Add(other);
                    }
                }
            }
        }

        var placed = new bool[list.Count];
        var result = new List<T>(list.Count);
        while (result.Count < list.Count)
        {
            var next = Enumerable.Range(0, list.Count).FirstOrDefault(i => !placed[i] && before[i].All(b => placed[b]), -1);
            if (next < 0)
            {
                // A cycle: place the first remaining item regardless of its constraints.
                next = Array.IndexOf(placed, false);
            }
            placed[next] = true;
            result.Add(list[next]);
        }
        return result;
    }
}
