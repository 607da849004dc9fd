/*
 * The result of session configuration, carrying the profiler session options.
 */
using WelvoTec.Foundation.Session;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces;

interface ISessionConfiguratorResult
{
    ProfilerSessionOptions SessionOptions { get; }
}
