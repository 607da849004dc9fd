/*
 * An asynchronously disposable transaction on a session connection that can be committed or rolled
 * back, each with cancellation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionDatabaseTransaction : IAsyncDisposable
{
    ISessionDatabaseConnection Connection { get; }

    Task CommitAsync(CancellationToken cancellationToken = default);
    Task RollbackAsync(CancellationToken cancellationToken = default);
}
