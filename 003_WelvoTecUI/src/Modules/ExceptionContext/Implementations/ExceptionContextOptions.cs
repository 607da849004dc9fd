/*
 * Immutable pair of a session database and an exception description id, which tells a tree source
 * which exception to list and from which database.
 */
using WelvoTec.UI.Modules.ExceptionContext.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Implementations;

internal class ExceptionContextOptions : IExceptionContextOptions
{
    public ExceptionContextOptions(ISessionDatabase database, long exceptionDescriptionId)
    {
        // A null database throws at once, so consumers can compare Database without a null check.
        Database = database ?? throw new ArgumentNullException(nameof(database));
        ExceptionDescriptionId = exceptionDescriptionId;
    }

    public ISessionDatabase Database { get; }

    public long ExceptionDescriptionId { get; }
}
