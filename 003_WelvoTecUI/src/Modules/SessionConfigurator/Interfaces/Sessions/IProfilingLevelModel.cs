using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

/// <summary>
/// Choice of the profiling level.
/// </summary>
internal interface IProfilingLevelModel : ISelectorModel<IOption<ProfilingLevel>>;
