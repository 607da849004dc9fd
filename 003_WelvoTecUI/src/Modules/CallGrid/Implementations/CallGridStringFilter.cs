/*
 * Filters rows by text matched against each call-grid item's Name and Namespace. Objects that are
 * not ICallGridItem yield null for both.
 */
using WelvoTec.UI.Core.Filtering;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallGridStringFilter : DelegateStringFilter
{
    private static readonly Func<object?, string?> getName = item => (item as ICallGridItem)?.Name;

    private static readonly Func<object?, string?> getNamespace = item => (item as ICallGridItem)?.Namespace;

    public CallGridStringFilter()
        : base(getName, getNamespace)
    {
    }

    /// <summary>
    /// Raises the filter-changed event without changing the filter text, so rows are checked again.
    /// </summary>
    public void Refilter()
    {
        RaiseFilterChangedEvent();
    }
}
