using System;
using System.Threading;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Modules.Session.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   Provides a profiler session database invocation context.
/// </summary>
/// <param name="connection">
///   The underlying profiler session database connection.
/// </param>
/// <param name="objects">
///   The profiler object cache.
/// </param>
/// <param name="cancellationToken">
///   Provides a cancellation token which aborts all operations on the connection.
/// </param>
internal class SessionDatabaseInvokeContext(IProfilerDatabaseConnection connection, IProfilerObjectCache objects, CancellationToken cancellationToken) : ISessionDatabaseInvokeContext
{
    #region ISessionDatabaseInvokeContext Members

    /// <summary>
    ///   The underlying profiler session database connection.
    /// </summary>
    public IProfilerDatabaseConnection Connection { get; } = connection ?? throw new ArgumentNullException(nameof(connection));

    /// <summary>
    ///   The profiler object cache.
    /// </summary>
    public IProfilerObjectCache Objects { get; } = objects ?? throw new ArgumentNullException(nameof(objects));

    /// <summary>
    ///   Provides a cancellation token which aborts all operations on the connection.
    /// </summary>
    public CancellationToken CancellationToken { get; } = cancellationToken;

    /// <summary>
    ///   The call tree node reader.
    /// </summary>
    ICallTreeNodeReader? callTreeNodes;

    /// <summary>
    ///   The call tree node reader.
    /// </summary>
    public ICallTreeNodeReader CallTreeNodes => callTreeNodes ??= new CallTreeNodeReader(Connection);

    /// <summary>
    ///   The call info provider.
    /// </summary>
    ICallInfoProvider? callInfos;

    /// <summary>
    ///   The call info provider.
    /// </summary>
    public ICallInfoProvider CallInfos => callInfos ??= new CallInfoProvider(Objects);

    /// <summary>
    ///   The snapshot reader.
    /// </summary>
    ISnapshotReader? snapshots;

    /// <summary>
    ///   The snapshot reader.
    /// </summary>
    public ISnapshotReader Snapshots => snapshots ??= new SnapshotReader(Connection);

    /// <summary>
    ///   The module reader.
    /// </summary>
    IModuleReader? modules;

    /// <summary>
    ///   The module reader.
    /// </summary>
    public IModuleReader Modules => modules ??= new ModuleReader(Connection);

    /// <summary>
    ///   The symbol store provider.
    /// </summary>
    ISymbolStoreProvider? symbolStores;

    /// <summary>
    ///   The symbol store provider.
    /// </summary>
    public ISymbolStoreProvider SymbolStores => symbolStores ??= new SymbolStoreProvider(Connection, new SymbolReaderFactory());

    /// <summary>
    ///   Creates a statistic reader.
    /// </summary>
    /// <param name="threadFilterTableName">
    ///   The name of the thread_filter table.
    /// </param>
    /// <param name="maxSnapshotId">
    ///   The maximum snapshot ID to include, or <c>null</c> to include all snapshots.
    /// </param>
    /// <returns>
    ///   The statistic reader.
    /// </returns>
    public IMultiStatisticReader CreateStatisticReader(string threadFilterTableName, long? maxSnapshotId)
    {
        // A null table name is rejected here instead of failing later when the reader builds its
        // query.
        ArgumentNullException.ThrowIfNull(threadFilterTableName);
        return new MultiStatisticReader(Connection, threadFilterTableName, maxSnapshotId);
    }

    #endregion
}
