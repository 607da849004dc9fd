/*
 * Base for tree list behaviors whose selection-change hook does nothing unless a subclass
 * overrides it.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

abstract class TreeListBehavior : ITreeListBehavior
{
    protected TreeListBehavior()
    {
    }
    public virtual void OnIsSelectedChanged(ITreeListItem item)
    {
    }
}
