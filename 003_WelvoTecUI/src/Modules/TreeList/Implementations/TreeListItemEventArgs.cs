/*
 * Carries a non-null tree item for events, plus a BroughtIntoView flag that starts false and that
 * handlers may set.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

class TreeListItemEventArgs : EventArgs
{
  #region Constructor

  public TreeListItemEventArgs(ITreeListItem item)
  {
    this.Item = item ?? throw new ArgumentNullException(nameof(item));
  }

  #endregion

  #region Properties

  public ITreeListItem Item { get; }

  #region BroughtIntoView

  public bool BroughtIntoView { get; set; } = false;

  #endregion

  #endregion
}
