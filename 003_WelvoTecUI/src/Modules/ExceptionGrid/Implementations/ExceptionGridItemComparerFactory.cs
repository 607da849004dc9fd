/*
 * Turns a sequence of sort descriptions into one comparer for tree-list items. Each description
 * becomes a comparer over a single exception-item property, inverted when the direction is
 * descending, and MultiComparer combines them in the order given.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WelvoTec.UI.Core.Comparers;
using WelvoTec.UI.Modules.ExceptionGrid.Interfaces;
using WelvoTec.UI.Modules.TreeList.Implementations;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Implementations;

class ExceptionGridItemComparerFactory : IExceptionGridItemComparerFactory
{
    public IComparer<ITreeListItem> CreateComparer(IEnumerable<SortDescription> sortDescriptions)
    {
        ArgumentNullException.ThrowIfNull(sortDescriptions);
        return new MultiComparer<ITreeListItem>(
            sortDescriptions.Select(CreatePropertyComparer));
    }

    private static IComparer<ITreeListItem> CreatePropertyComparer(SortDescription sortDescription)
    {
        // Name, Namespace and Message compare by current culture, ignoring case. ThrowCount uses
        // the nullable double's comparison. Any other property name throws ArgumentException, so
        // only these four columns can be sorted.
        IComparer<ITreeListItem> comparer = sortDescription.PropertyName switch
        {
            nameof(IExceptionGridItem.Name) => CreateSelectComparer(
                i => i?.Name, StringComparer.CurrentCultureIgnoreCase),
            nameof(IExceptionGridItem.Namespace) => CreateSelectComparer(
                i => i?.Namespace, StringComparer.CurrentCultureIgnoreCase),
            nameof(IExceptionGridItem.Message) => CreateSelectComparer(
                i => i?.Message, StringComparer.CurrentCultureIgnoreCase),
            nameof(IExceptionGridItem.ThrowCount) => CreateSelectComparer(
                i => i?.ThrowCount),
            _ => throw new ArgumentException($"Property '{sortDescription.PropertyName}' is not supported for sorting.", nameof(sortDescription))
        };
        
        if (sortDescription.Direction == ListSortDirection.Descending)
            comparer = new InvertComparer<ITreeListItem>(comparer);

        return comparer;
    }

    /// <summary>
    /// Items that are not IExceptionGridItem become null through the as cast, and each selector's
    /// null-conditional access then yields null instead of throwing.
    /// </summary>
    private static SelectComparer<ITreeListItem, TValue> CreateSelectComparer<TValue>(
        Func<IExceptionGridItem?, TValue> selector,
        IComparer<TValue>? comparer = null) =>
        new(item => selector(item as IExceptionGridItem), comparer);
}
