/*
 * Describes one call grid row in a tree list. It holds its owning tree, name and namespace, times
 * with and without children, hit and exception counts, and the call tree node ids behind it, split
 * into non-recursive and recursive lists. The times and counts are nullable, so a row may lack
 * them.
 */
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallGridItem : ITreeListItem
{
    ICallGridTree Tree { get; }

    string Name { get; }

    string Namespace { get; }

    ProfilerTimeSpan? TimeWithoutChildren { get; }

    ProfilerTimeSpan? TimeWithChildren { get; }

    double? HitCount { get; }

    double? ExceptionThrowCount { get; }

    IList<long> NonRecursiveNodeIds { get; }

    IList<long> RecursiveNodeIds { get; }

    /// <summary>
    /// Command form of ViewExceptions, for binding from the view.
    /// </summary>
    IRelayCommand ViewExceptionsCommand { get; }

    void ViewExceptions();
}
