// Stand-in for ActiproSoftware's sorted, merged collection of snapshot ranges.
using System.Collections.ObjectModel;

namespace ActiproSoftware.Text;

public class NormalizedTextSnapshotRangeCollection : ReadOnlyCollection<TextSnapshotRange>
{
    public NormalizedTextSnapshotRangeCollection(IEnumerable<TextSnapshotRange> ranges)
        : base(Normalize(ranges))
    {
    }

    private static List<TextSnapshotRange> Normalize(IEnumerable<TextSnapshotRange> ranges)
    {
        ArgumentNullException.ThrowIfNull(ranges);
        var result = new List<TextSnapshotRange>();
        foreach (var range in ranges.OrderBy(r => r.StartOffset))
        {
            if (result.Count > 0 && result[^1].Snapshot == range.Snapshot && result[^1].EndOffset >= range.StartOffset)
            {
                var last = result[^1];
                result[^1] = last with { TextRange = new TextRange(last.StartOffset, Math.Max(last.EndOffset, range.EndOffset)) };
            }
            else
            {
                result.Add(range);
            }
        }
        return result;
    }
}
