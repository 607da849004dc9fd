using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

/// <summary>
/// Tool bar of a call grid tool.
/// </summary>
internal interface ICallGridToolBarViewModel : ITreeListToolBarViewModel
{
}
