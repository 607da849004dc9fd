/*
 * Bundles the services and selector models a SessionForm needs. The required init-only properties
 * must all be set in the initializer, and the form's constructor still rejects null values.
 */
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

internal class SessionFormDependencies : ISessionFormDependencies
{

	public required ITriggerService TriggerService { get; init; }

	public required IProfilingFilterService ProfilingFilterService { get; init; }

	public required IProfilingModeModel ProfilingMode { get; init; }

	public required IMethodFilterModel MethodFilter { get; init; }

	public required IProfilingLevelModel ProfilingLevel { get; init; }

	public required IProfilingFlagsModel ProfilingFlags { get; init; }
}
