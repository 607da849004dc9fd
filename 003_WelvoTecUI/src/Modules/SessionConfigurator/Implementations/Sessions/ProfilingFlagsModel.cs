/*
 * Presents three profiling flags as a bindable list of checkable options and converts between the
 * checked options and one combined ProfilingFlags value. Child-process profiling starts checked.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

/// <summary>
/// Profiling options.
/// </summary>
internal class ProfilingFlagsModel : IProfilingFlagsModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ProfilingFlagsModel"/> class.
    /// </summary>
    public ProfilingFlagsModel()
    {
        Items = new BindableCollection<IOption<ProfilingFlags>>(CreateOptions());
    }

    /// <inheritdoc/>
    public IBindableList<IOption<ProfilingFlags>> Items { get; }

    private static IEnumerable<IOption<ProfilingFlags>> CreateOptions()
    {
        yield return new Option<ProfilingFlags>(ProfilingFlags.ProfileTrivialMethods, Strings.ProfileTrivialMethods, Strings.ProfileTrivialMethodsDescription);
        yield return new Option<ProfilingFlags>(ProfilingFlags.DisableInlining, Strings.DisableInlining, Strings.DisableInliningDescription);
        yield return new Option<ProfilingFlags>(ProfilingFlags.ProfileChildProcesses, Strings.ProfileChildProcesses) { IsSelected = true };
    }

    /// <inheritdoc/>
    public ProfilingFlags GetSelectedFlags()
    {
        // ORs the checked values together, starting from None; checking DisableInlining and
        // ProfileChildProcesses gives DisableInlining | ProfileChildProcesses, and checking
        // nothing gives None.
        return Items.Where(i => i.IsSelected).Aggregate(ProfilingFlags.None, (flags, option) => flags |= option.Value);
    }

    /// <inheritdoc/>
    public void SetSelectedFlags(ProfilingFlags flags)
    {
        foreach (var item in Items)
        {
            // An item is checked when all of its bits are present in flags, and every other item
            // is unchecked.
            item.IsSelected = flags.HasFlag(item.Value);
        }
    }

    /// <inheritdoc/>
    public void DisableItems(params ProfilingFlags[] flags)
    {
        ArgumentNullException.ThrowIfNull(flags);

        // Only items whose value appears in flags are affected, and other values are ignored;
        // unchecking them keeps their flags out of GetSelectedFlags.
        foreach (var item in Items.IntersectBy(flags, o => o.Value))
        {
            item.IsEnabled = false;
            item.IsSelected = false;
        }
    }
}
