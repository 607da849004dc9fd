/*
 * Holds an optional root call tree node id, wrapped in DatabaseDependent and settable only at
 * construction.
 */
using WelvoTec.UI.Modules.CallList.Interfaces;
using WelvoTec.UI.Modules.Data.Implementations;

namespace WelvoTec.UI.Modules.CallList.Implementations;

internal class CallListOptions : ICallListOptions
{
    public DatabaseDependent<long>? RootCallTreeNodeId { get; init; }
}
