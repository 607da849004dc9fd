using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.TreeList.Interfaces;

/// <summary>
/// Tracks the selected items of a tree list.
/// </summary>
internal interface ITreeListSelection : IItemSelection<ITreeListItem>
{
}
