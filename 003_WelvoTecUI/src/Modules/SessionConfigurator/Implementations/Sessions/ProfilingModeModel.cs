/*
 * Supplies the profiling-mode choice as a selector holding two options, Tracing then Sampling,
 * each built from a value, a title, a description and two further lists of resource strings.
 * Tracing is selected on construction.
 */
using System.Collections.Generic;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

internal class ProfilingModeModel : SelectorModel<IOption<ProfilingMode>>, IProfilingModeModel
{
	public ProfilingModeModel()
	{
		Items.AddRange(CreateOptions());

		// Runs after AddRange, so the Tracing option is already in Items when it is selected.
		this.Select(ProfilingMode.Tracing);
	}

	#region Private methods

	private static IEnumerable<IOption<ProfilingMode>> CreateOptions()
	{
		yield return new Option<ProfilingMode>(ProfilingMode.Tracing, Strings.ProfilingMode_Tracing_Title, Strings.ProfilingMode_Tracing_Description, [Strings.ProfilingMode_Tracing_HitCounts, Strings.ProfilingMode_Tracing_Events], [Strings.ProfilingMode_Tracing_Slow]);
		yield return new Option<ProfilingMode>(ProfilingMode.Sampling, Strings.ProfilingMode_Sampling_Title, Strings.ProfilingMode_Sampling_Description, [Strings.ProfilingMode_Sampling_Fast], [Strings.ProfilingMode_Sampling_NoHitCounts, Strings.ProfilingMode_Sampling_NoEvents, Strings.ProfilingMode_Sampling_BadLineLevelData]);
	}

	#endregion
}
