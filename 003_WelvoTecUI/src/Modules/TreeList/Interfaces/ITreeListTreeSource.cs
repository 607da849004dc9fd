using System.ComponentModel;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.TreeList.Interfaces;

/// <summary>
/// Provides the trees a tree list shows, loaded asynchronously.
/// </summary>
internal interface ITreeListTreeSource : IAsyncDataSource<ITreeListTree>, INotifyPropertyChanged
{
}
