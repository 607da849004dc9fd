/*
 * Folds a walk over the call tree into one item per key, with subclasses choosing the key and
 * building the items. EnterCallTreeNode and LeaveCallTreeNode must be called in pairs, because
 * each enter pushes exactly one stack entry. A set of keys active on the current path marks
 * recursive visits.
 */
using System.Diagnostics.CodeAnalysis;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

namespace WelvoTec.UI.Modules.CallList.Implementations.Aggregation;

internal abstract class CallListItemAggregator<TKey, TItem> : ICallListItemAggregator
    where TItem : class, ICallListAggregationItem
{
    private readonly HashSet<TKey> _enteredKeys = [];
    private readonly Dictionary<TKey, TItem> _items = [];
    private readonly Stack<Frame> _stack = [];

    public IReadOnlyCollection<TItem> Items => _items.Values;

    public void EnterCallTreeNode(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        ProfilerTimeSpan elapsedChildTime,
        double exceptionThrowCount)
    {
        ArgumentNullException.ThrowIfNull(node);
        ArgumentNullException.ThrowIfNull(statistic);

        if (TryGetKey(node, out var key))
        {
            // Add fails when an ancestor holds the same key. For A calling B calling A, the inner
            // A is recursive.
            var isRecursive = !_enteredKeys.Add(key);

            // The root node (unprofiled time) still pushes a frame and marks the key as entered, but adds nothing
            // to the items.
            if (node.CallType != CallType.Root)
            {
                if (!_items.TryGetValue(key, out var item))
                {
                    item = CreateItem(node, key);
                    _items.Add(key, item);
                }

                item.Aggregate(node, statistic, elapsedChildTime, exceptionThrowCount, isRecursive);
            }

            _stack.Push(new Frame(key, isRecursive));
        }
        else
        {
            // A node without a key still pushes null, so the paired LeaveCallTreeNode pops the
            // right entry.
            _stack.Push(null);
        }
    }

    public void LeaveCallTreeNode()
    {
        var frame = _stack.Pop();

        if (frame is not null)
        {
            // Only the outermost frame removes the key. The inner A leaves it in place, so A stays
            // active until the outer A leaves.
            if (!frame.IsRecursive)
            {
                _enteredKeys.Remove(frame.Key);
            }
        }
    }

    protected abstract bool TryGetKey(CallTreeNodeRow node,
        [MaybeNullWhen(false)] out TKey key);

    protected abstract TItem CreateItem(CallTreeNodeRow node, TKey key);

    private record Frame(TKey Key, bool IsRecursive);
}
