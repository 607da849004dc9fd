/*
 * Holds what a call tree load works with: a database connection, an optional transaction and
 * thread filter table, and an async lock. LockAsync yields an IDisposable once awaited, and
 * disposing that handle ends the lock. The context itself is async-disposable.
 */
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using Nito.AsyncEx;
using System;
using System.Threading;

namespace WelvoTec.UI.Modules.CallTree.Interfaces;

internal interface ICallTreeLoadContext : IAsyncDisposable
{
    ISessionDatabaseConnection Connection { get; }

    ISessionDatabaseTransaction? Transaction { get; }

    IThreadFilterTable? ThreadFilterTable { get; }

    AwaitableDisposable<IDisposable> LockAsync(CancellationToken cancellationToken = default);
}
