/*
 * Hooks for walking a call tree. EnterCallTreeNode receives each node with its statistic, child
 * time and exception count. LeaveCallTreeNode takes no arguments, so the implementation itself
 * must track which node is being left.
 */
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Common;

namespace WelvoTec.UI.Modules.CallList.Interfaces.Aggregation;

internal interface ICallListItemAggregator
{
    void EnterCallTreeNode(
        CallTreeNodeRow node,
        CallTreeStatisticSpan statistic,
        ProfilerTimeSpan elapsedChildTime,
        double exceptionThrowCount);

    void LeaveCallTreeNode();
}
