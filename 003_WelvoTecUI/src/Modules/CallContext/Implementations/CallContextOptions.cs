/*
 * Carries the session database and call key that a call-context tree is built for.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Modules.CallContext.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using System;

namespace WelvoTec.UI.Modules.CallContext.Implementations;

internal class CallContextOptions : ICallContextOptions
{
    public CallContextOptions(ISessionDatabase database, CallKey callKey)
    {
        // Database must not be null; CallKey is stored as given.
        Database = database ?? throw new ArgumentNullException(nameof(database));
        CallKey = callKey;
    }

    public ISessionDatabase Database { get; }

    public CallKey CallKey { get; }
}
