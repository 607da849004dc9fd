/*
 * Message asking the exception-context list to show where one exception description was thrown, in
 * the given database.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Messages;

internal class ViewExceptionContextsMessage
{
    public ViewExceptionContextsMessage(ISessionDatabase database, long exceptionDescriptionId)
    {
        // A null database throws here, so the handler can read it without a check.
        Database = database ?? throw new ArgumentNullException(nameof(database));
        ExceptionDescriptionId = exceptionDescriptionId;
    }

    public ISessionDatabase Database { get; }

    public long ExceptionDescriptionId { get; }
}
