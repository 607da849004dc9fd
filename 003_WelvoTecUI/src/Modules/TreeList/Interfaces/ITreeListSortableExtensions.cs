/*
 * Replaces a sortable's sort descriptions with a new sequence in one step, clearing and refilling
 * the list while its notifications are deferred. Neither argument may be null.
 */
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.TreeList.Implementations;
using System.Collections.Generic;
using System.ComponentModel;

namespace WelvoTec.UI.Modules.TreeList.Interfaces;

static class ITreeListSortableExtensions
{
    public static void Sort(this ITreeListSortable sortable, IEnumerable<SortDescription> sortDescriptions)
    {
        ArgumentNullException.ThrowIfNull(sortable);
        ArgumentNullException.ThrowIfNull(sortDescriptions);

        using (sortable.SortDescriptions.DeferNotifications())
        {
            sortable.SortDescriptions.Clear();
            sortable.SortDescriptions.AddRange(sortDescriptions);
        }
    }
}
