/*
 * Options that name a session database and one exception description id.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionContext.Interfaces;

interface IExceptionContextOptions
{
    ISessionDatabase Database { get; }
    long ExceptionDescriptionId { get; }
}
