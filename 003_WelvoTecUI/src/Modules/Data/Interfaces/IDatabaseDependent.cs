/*
 * A covariant pairing of a value with the session database it is tied to.
 */
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IDatabaseDependent<out T>
{
    ISessionDatabase Database { get; }
    T Value { get; }
}
