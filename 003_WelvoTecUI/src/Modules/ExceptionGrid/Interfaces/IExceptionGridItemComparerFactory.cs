/*
 * Builds a comparer for tree list items from a sequence of sort descriptions.
 */
using System.Collections.Generic;
using System.ComponentModel;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionGridItemComparerFactory
{
    IComparer<ITreeListItem> CreateComparer(IEnumerable<SortDescription> sortDescriptions);
}
