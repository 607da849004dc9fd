/*
 * Navigates stored call-tree nodes by id. It counts them, fetches one, lists the children of an
 * optional parent, and finds the nodes for a call key. It also builds the id path to a node,
 * optionally from a given start node.
 */
using System.Collections.Generic;

using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Entities;

namespace WelvoTec.Foundation.Data.Reading;

public interface ICallTreeNodeReader : IProfilingReader
{
    long GetNodeCount();

    CallTreeNodeRow GetNode(long callTreeNodeId);

    IEnumerable<CallTreeNodeRow> GetChildren(long? callTreeNodeId);

    IEnumerable<CallTreeNodeRow> GetNodes(CallKey callKey);

    long[] GetPath(long callTreeNodeId, long? startNodeId = null);
}
