/*
 * Call grid tree limited to one thread filter, time range and optional snapshot limit, the same
 * values CallTreeTreeFactory takes. BeginLoadingAsync returns an async-disposable handle.
 * LoadContext may be null, so callers must check it.
 */
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.Shared;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeTree : ICallGridTree
{
    IThreadFilter ThreadFilter { get; }

    Range<PreciseTimeSpan> TimeRange { get; }

    long? MaxSnapshotId { get; }

    ICallTreeLoadContext? LoadContext { get; }

    Task<IAsyncDisposable> BeginLoadingAsync(CancellationToken cancellationToken = default);
}
