/*
 * The context handed to actions run on a session database connection, holding the profiler
 * connection, the object cache, a cancellation token, readers and providers, and a factory for
 * statistic readers.
 */
using System.Threading;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Reading;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionDatabaseInvokeContext
{
    IProfilerDatabaseConnection Connection { get; }
    IProfilerObjectCache Objects { get; }
    CancellationToken CancellationToken { get; }

    ICallTreeNodeReader CallTreeNodes { get; }
    ICallInfoProvider CallInfos { get; }
    ISnapshotReader Snapshots { get; }
    IModuleReader Modules { get; }
    ISymbolStoreProvider SymbolStores { get; }

    /// <summary>
    /// Either argument may be null.
    /// </summary>
    IMultiStatisticReader CreateStatisticReader(string? threadFilterTableName, long? maxSnapshotId);
}
