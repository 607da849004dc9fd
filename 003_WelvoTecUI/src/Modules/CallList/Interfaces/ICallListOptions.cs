/*
 * Optional root call tree node id, tied to a database through DatabaseDependent.
 */
using WelvoTec.UI.Modules.Data.Implementations;

namespace WelvoTec.UI.Modules.CallList.Interfaces;

internal interface ICallListOptions
{
    DatabaseDependent<long>? RootCallTreeNodeId { get; }
}
