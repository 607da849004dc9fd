using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.TreeList.Implementations;

/// <summary>
/// Provides a base implementation of a tree source that is loaded asynchronously.
/// </summary>
internal abstract class TreeListTreeSource : AsyncDataSource<ITreeListTree>, ITreeListTreeSource
{
}
