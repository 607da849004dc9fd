/*
 * Exposes the bindable list of sort descriptions that a tree list sorts by.
 */
using WelvoTec.UI.Core.Collections;
using System.ComponentModel;

namespace WelvoTec.UI.Modules.TreeList.Interfaces;

interface ITreeListSortable
{
    IBindableList<SortDescription> SortDescriptions { get; }
}
