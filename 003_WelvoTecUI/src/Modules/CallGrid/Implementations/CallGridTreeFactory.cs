/*
 * Delegate that builds an ICallGridTree for a given session database.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal delegate ICallGridTree CallGridTreeFactory(ISessionDatabase database);
