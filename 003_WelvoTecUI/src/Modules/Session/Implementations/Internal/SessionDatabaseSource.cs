/*
 * Owns one opened profiler database file for a session and coordinates access to it. Each
 * connection handed out through SessionDatabase holds a reader lock. PauseAccessAsync takes the
 * writer lock, so the file can be moved or replaced, for example by the save service, while no
 * readers are active. Outside a pause the source keeps its own read handle on the file. Disposal
 * cancels pending waits, waits for all readers to finish, releases the handle, and deletes the
 * file when it is temporary.
 */
namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Win32.SafeHandles;
using Nito.AsyncEx;
using WelvoTec.Foundation.Data;
using WelvoTec.Shared;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

internal class SessionDatabaseSource : ObservableObject, ISessionDatabaseSource
{
    /// <summary>
    /// Cancelled on disposal. It is linked into every lock wait and passed to each connection, so
    /// pending and open work sees a cancelled token once the source is disposed.
    /// </summary>
    private readonly CancellationTokenSource disposedCts = new CancellationTokenSource();
    private readonly AsyncReaderWriterLock accessLock = new AsyncReaderWriterLock();
    private SafeFileHandle? lockHandle;
    private bool disposed;
    private bool isTemporary;
    private bool isCompleted;
    private ProfilerDatabase profilerDatabase;

    public SessionDatabaseSource(ProfilerDatabase profilerDatabase)
    {
        this.profilerDatabase = profilerDatabase ?? throw new ArgumentNullException(nameof(profilerDatabase));

        // Connections are created through OpenConnectionAsync, so each one carries a reader lock
        // until its owner releases it.
        this.SessionDatabase = new SessionDatabase(this, OpenConnectionAsync);

        LockDatabaseFile();
    }

    private void LockDatabaseFile()
    {
        if (lockHandle != null)
            throw new InvalidOperationException("Database file is already locked.");

        // The share mode is ReadWrite without Delete, so other handles can read and write the
        // file, but it cannot be deleted, moved or renamed while this handle is open.
        lockHandle = File.OpenHandle(ProfilerDatabase.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, FileOptions.None, 0L);
    }

    private void UnlockDatabaseFile()
    {
        if (lockHandle != null)
        {
            lockHandle.Dispose();
            lockHandle = null;
        }
    }

    public bool IsTemporary
    {
        get => isTemporary;
        set
        {
            CheckDisposed();
            SetProperty(ref isTemporary, value);
        }
    }

    public bool IsCompleted
    {
        get => isCompleted;
        set
        {
            CheckDisposed();
            SetProperty(ref isCompleted, value);
        }
    }

    public ProfilerDatabase ProfilerDatabase
    {
        get => profilerDatabase;
        set
        {
            CheckDisposed();
            ArgumentNullException.ThrowIfNull(value);
            // Only a database that shares the same Objects instance is accepted, such as one
            // reopened with ProfilerDatabase.Open(path, current.Objects); any other database
            // throws.
            if (value.Objects != profilerDatabase.Objects)
                throw new ArgumentException("New profiler database must have the same object cache as the old one.", nameof(value));

            SetProperty(ref profilerDatabase, value);
        }
    }

    public ISessionDatabase SessionDatabase { get; }

    public async Task<IDisposable> PauseAccessAsync(CancellationToken cancellationToken = default)
    {
        CheckDisposed();

        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(disposedCts.Token, cancellationToken);
        // Waits until every connection has released its reader lock. The wait is cancelled if the
        // caller cancels or the source is disposed in the meantime.
        var writerLock = await accessLock.WriterLockAsync(linkedCts.Token);
        // Dropping the handle lets the caller move, copy or delete the file while the pause lasts.
        UnlockDatabaseFile();

        // The returned object locks whatever file ProfilerDatabase names when it is disposed.
        // Setting a new database during the pause therefore moves the lock to the new path. The
        // writer lock is released even if locking the file throws.
        return new DisposeAction(() =>
        {
            try
            {
                LockDatabaseFile();
            }
            finally
            {
                writerLock.Dispose();
            }
        });
    }

    public async ValueTask DisposeAsync()
    {
        if (disposed)
            return;

        // Cancelling first makes pending lock waits fail and gives open connections a cancelled
        // token, before the writer lock below is awaited.
        disposedCts.Cancel();

        using (await accessLock.WriterLockAsync())
        {
            UnlockDatabaseFile();

            // The handle is released before this point because the file cannot be deleted while it
            // stays open.
            if (IsTemporary)
                // Don't block main thread
                await Task.Run(() => ProfilerDatabase.Delete(ProfilerDatabase.FileName));
        }

        disposed = true;
    }

    private void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    private async Task<ISessionDatabaseConnection> OpenConnectionAsync(CancellationToken cancellationToken)
    {
        using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(disposedCts.Token, cancellationToken);
        // The lock must be disposed by the owner of the connection
        var lockHandle = await accessLock.ReaderLockAsync(linkedCts.Token);
        try
        {
            // The reader lock's Dispose is handed to the connection. If construction throws, the
            // catch releases the lock so later writers are not blocked.
            return new SessionDatabaseConnection(SessionDatabase, ProfilerDatabase, disposedCts.Token, lockHandle.Dispose);
        }
        catch
        {
            lockHandle.Dispose();
            throw;
        }
    }
}
