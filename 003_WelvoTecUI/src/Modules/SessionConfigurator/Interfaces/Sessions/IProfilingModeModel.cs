using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

/// <summary>
/// Choice of the profiling mode.
/// </summary>
internal interface IProfilingModeModel : ISelectorModel<IOption<ProfilingMode>>;
