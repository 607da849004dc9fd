/*
 * Tree list view model for call grids, with column settings and a hit count flag.
 */
using WelvoTec.UI.Modules.TreeList.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridViewModel : ITreeListViewModel
{
    ICallGridSettings Settings { get; }

    bool HasHitCounts { get; }
}
