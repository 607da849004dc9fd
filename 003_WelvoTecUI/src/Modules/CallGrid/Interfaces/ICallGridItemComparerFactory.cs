/*
 * Builds a comparer for tree list items from an ordered list of SortDescription entries and a
 * ProfilerTimeType. IsTimeProperty reports whether a given property name is a time column.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using System.Collections.Generic;
using System.ComponentModel;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridItemComparerFactory
{
    bool IsTimeProperty(string propertyName);

    IComparer<ITreeListItem> CreateComparer(
        IEnumerable<SortDescription> sortDescriptions,
        ProfilerTimeType timeType);
}
