using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CallContext.Messages;

// Even though this message type has been declared internal, it acts as a contract and needs to be kept consistent with any listeners.

/// <summary>
/// Signals listeners to show the call contexts for the specified call key.
/// </summary>
internal class ViewCallContextsMessage
{
    public ViewCallContextsMessage(ISessionDatabase database, CallKey callKey)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database));
        // CallKey is stored without a null check, unlike the database.
        CallKey = callKey;
    }

    public ISessionDatabase Database { get; }

    public CallKey CallKey { get; }
}
