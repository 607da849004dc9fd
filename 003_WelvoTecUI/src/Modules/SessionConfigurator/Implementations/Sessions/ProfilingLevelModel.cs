/*
 * Offers method-level and line-level profiling as selectable options. Each option carries a title,
 * a description and two one-entry string arrays. Line level is preselected.
 */
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

/// <summary>
/// Profiling level.
/// </summary>
internal class ProfilingLevelModel : SelectorModel<IOption<ProfilingLevel>>, IProfilingLevelModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilingLevelModel"/> class.
    /// </summary>
    public ProfilingLevelModel()
    {
        Items.AddRange(CreateOptions());

        // Line, the second of the two options, is the starting selection; the call comes after
        // Items is filled so that the value is already present.
        this.Select(ProfilingLevel.Line);
    }

    private static IEnumerable<IOption<ProfilingLevel>> CreateOptions()
    {
        yield return new Option<ProfilingLevel>(
            ProfilingLevel.Method,
            Strings.ProfilingLevel_Method_Title,
            Strings.ProfilingLevel_Method_Description,
            new[] { Strings.ProfilingLevel_Method_Faster },
            new[] { Strings.ProfilingLevel_Method_NoLineLevelResults });

        yield return new Option<ProfilingLevel>(
            ProfilingLevel.Line,
            Strings.ProfilingLevel_Line_Title,
            Strings.ProfilingLevel_Line_Description,
            new[] { Strings.ProfilingLevel_Line_LineLevelResults },
            new[] { Strings.ProfilingLevel_Line_Slower });
    }
}
