/*
 * Specializes ItemSelection for tree items, giving it a lambda that reads each item's IsSelected.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class TreeListSelection : ItemSelection<ITreeListItem>, ITreeListSelection
{
  public TreeListSelection() : base(i => i.IsSelected) { }
}
