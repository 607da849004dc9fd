/*
 * Bundles a session database and a CallKey as the options for the call context module.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallContext.Interfaces;
internal interface ICallContextOptions
{
    ISessionDatabase Database { get; }

    CallKey CallKey { get; }
}
