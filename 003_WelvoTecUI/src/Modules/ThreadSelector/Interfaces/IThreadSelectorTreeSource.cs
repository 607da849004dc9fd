/*
 * Async tree source for the thread selector with settable search text and a Refresh call.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.ThreadSelector.Interfaces;

internal interface IThreadSelectorTreeSource : ITreeListTreeSource, IAsyncDataSource<ITreeListTree>
{
  string? SearchText { get; set; }
  void Refresh();
}
