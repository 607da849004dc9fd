/*
 * A bindable list of profiling flag options, with calls to get and set the selected flags and to
 * disable the items for given flags.
 */
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

interface IProfilingFlagsModel
{
    IBindableList<IOption<ProfilingFlags>> Items { get; }

    ProfilingFlags GetSelectedFlags();
    void SetSelectedFlags(ProfilingFlags flags);
    void DisableItems(params ProfilingFlags[] flags);
}
