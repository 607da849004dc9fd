/*
 * Asynchronous tree source for the call list, whose item factory can be replaced or left null.
 */
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallList.Interfaces.CallGrid;

internal interface ICallListTreeSource : ITreeListTreeSource, IAsyncDataSource<ITreeListTree>
{
    ICallListItemFactory? ItemFactory { get; set; }
}
