/*
 * The dependencies for a session form: the trigger and profiling filter services and the profiling
 * mode, method filter, level and flags models.
 */
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

interface ISessionFormDependencies
{
    ITriggerService TriggerService { get; }
    IProfilingFilterService ProfilingFilterService { get; }
    IProfilingModeModel ProfilingMode { get; }
    IMethodFilterModel MethodFilter { get; }
    IProfilingLevelModel ProfilingLevel { get; }
    IProfilingFlagsModel ProfilingFlags { get; }
}
