/*
 * Session options stored as an optional byte array.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Session.Filtering;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

interface ISessionFormSettings
{
    byte[]? SessionOptions { get; set; }
}
