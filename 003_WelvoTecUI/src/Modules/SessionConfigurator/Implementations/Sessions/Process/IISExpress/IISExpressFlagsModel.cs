/*
 * Exposes IIS Express session flags as a bindable list of selectable options, and converts between
 * that selection and a combined flags value in both directions.
 */
using System.Collections.Generic;
using System.Linq;
using WelvoTec.Foundation.Session;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal class IISExpressFlagsModel : IIISExpressFlagsModel
{
    public IISExpressFlagsModel()
    {
        Items = new BindableCollection<IOption<IISExpressSessionFlags>>(CreateOptions());
    }

    public IBindableList<IOption<IISExpressSessionFlags>> Items { get; }

    private static IEnumerable<IOption<IISExpressSessionFlags>> CreateOptions()
    {
        yield break;
    }

    public IISExpressSessionFlags GetSelectedFlags()
    {
        // Selected options are combined with bitwise OR, and the result is None when nothing is
        // selected.
        return Items
            .Where(i => i.IsSelected)
            .Aggregate(IISExpressSessionFlags.None, (flags, option) => flags |= option.Value);
    }

    public void SetSelectedFlags(IISExpressSessionFlags flags)
    {
        foreach (var option in Items)
        {
            // HasFlag is true when all of the option's bits are in flags, so an option whose Value
            // is None is always selected.
            option.IsSelected = flags.HasFlag(option.Value);
        }
    }
}
