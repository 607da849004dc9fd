/*
 * A session lifecycle service with change notification that exposes the current database, which
 * may be null, and whether a session is started or completed, and offers the new, open, close,
 * save, save as, start and stop operations.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace WelvoTec.UI.Modules.Session.Interfaces;

interface ISessionService : INotifyPropertyChanged
{
    ISessionDatabase? Database { get; }

    bool IsStarted { get; }
    bool IsCompleted { get; }

    /// <summary>
    /// Each operation reports Succeeded, Failed or Canceled through a SessionOperationResult
    /// instead of returning a bare task.
    /// </summary>
    Task<SessionOperationResult> NewAsync(CancellationToken cancellationToken = default);
    Task<SessionOperationResult> OpenAsync(string? filePath = null, CancellationToken cancellationToken = default);
    Task<SessionOperationResult> CloseAsync(CancellationToken cancellationToken = default);

    Task<SessionOperationResult> SaveAsync(CancellationToken cancellationToken = default);
    Task<SessionOperationResult> SaveAsAsync(CancellationToken cancellationToken = default);

    Task<SessionOperationResult> StartAsync(CancellationToken cancellationToken = default);
    Task<SessionOperationResult> StopAsync(CancellationToken cancellationToken = default);
}
