using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.UI.Modules.Shell.Interfaces;
namespace WelvoTec.UI.Modules.Session.Implementations;

/// <summary>
///   Provides access to session services.
/// </summary>
internal class SessionService : ObservableObject, ISessionService
{
    /// <summary>
    ///   The session state.
    /// </summary>
    readonly ISessionState state;

    #region ISessionService Members

    /// <summary>
    ///   Creates a new instance of the <see cref="SessionService" /> class.
    /// </summary>
    /// <param name="state">
    ///   The session state.
    /// </param>
    /// <param name="shellService">
    ///   The shell service.
    /// </param>
    public SessionService(ISessionState state, IShellService shellService)
    {
        ArgumentNullException.ThrowIfNull(shellService);

        this.state = state ?? throw new ArgumentNullException(nameof(state));

        // Closing the shell first closes the session, and any result other than Succeeded, such as
        // a canceled save prompt, keeps the shell open.
        shellService.CloseGuards.Add(CanCloseAsync);

        // Database follows whichever source is current and becomes null when no source is loaded.
        state.ObserveProperty(s => s.DatabaseSource)
             .Select(databaseSource => databaseSource?.SessionDatabase)
             .Subscribe(database => Database = database);
        state.ObserveProperty(s => s.ProfilerSession)
             .Subscribe(session => IsStarted = session != null);
        // Switch drops the subscription to the previous source's IsCompleted, so only the current
        // source updates this flag; with no source, IsCompleted is false.
        state.ObserveProperty(s => s.DatabaseSource)
             .Select(databaseSource => databaseSource != null ? databaseSource.ObserveProperty(s => s.IsCompleted) : Observable.Return(false))
             .Switch()
             .Subscribe(isCompleted => IsCompleted = isCompleted);
    }

    /// <summary>
    ///   The session database.
    /// </summary>
    ISessionDatabase? database;

    /// <summary>
    ///   The session database.
    /// </summary>
    public ISessionDatabase? Database
    {
        get => database;
        private set => SetProperty(ref database, value);
    }

    /// <summary>
    ///   <c>true</c> if the session has been started; <c>false</c> otherwise.
    /// </summary>
    bool isStarted;

    /// <summary>
    ///   <c>true</c> if the session has been started; <c>false</c> otherwise.
    /// </summary>
    public bool IsStarted
    {
        get => isStarted;
        private set => SetProperty(ref isStarted, value);
    }

    /// <summary>
    ///   <c>true</c> if the session has been completed; <c>false</c> otherwise.
    /// </summary>
    bool isCompleted;

    /// <summary>
    ///   <c>true</c> if the session has been completed; <c>false</c> otherwise.
    /// </summary>
    public bool IsCompleted
    {
        get => isCompleted;
        private set => SetProperty(ref isCompleted, value);
    }

    /// <summary>
    ///   Creates a new session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> NewAsync(CancellationToken cancellationToken = default)
    {
        return await state.NewService.NewAsync(state, cancellationToken);
    }

    /// <summary>
    ///   Opens a session.
    /// </summary>
    /// <param name="filePath">
    ///   The path of the session file to open, or <c>null</c> to prompt the user.
    /// </param>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> OpenAsync(string? filePath = null, CancellationToken cancellationToken = default)
    {
        return await state.OpenService.OpenAsync(state, filePath, cancellationToken);
    }

    /// <summary>
    ///   Closes a session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> CloseAsync(CancellationToken cancellationToken = default)
    {
        return await state.CloseService.CloseAsync(state, cancellationToken);
    }

    /// <summary>
    ///   Saves a session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> SaveAsync(CancellationToken cancellationToken = default)
    {
        return await state.SaveService.SaveAsync(state, saveAs: false, cancellationToken);
    }

    /// <summary>
    ///   Saves a session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the operation if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> SaveAsAsync(CancellationToken cancellationToken = default)
    {
        return await state.SaveService.SaveAsync(state, saveAs: true, cancellationToken);
    }

    /// <summary>
    ///   Starts the session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the starting of the session if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> StartAsync(CancellationToken cancellationToken = default)
    {
        return await state.StartService.StartAsync(state, cancellationToken);
    }

    /// <summary>
    ///   Stops the session.
    /// </summary>
    /// <param name="cancellationToken">
    ///   A cancellation token which may abort the stopping of the session if it is canceled.
    /// </param>
    /// <returns>
    ///   The <see cref="SessionOperationResult" />.
    /// </returns>
    public async Task<SessionOperationResult> StopAsync(CancellationToken cancellationToken = default)
    {
        return await state.StopService.StopAsync(state, cancellationToken);
    }

    #endregion

    #region IShellService.CloseGuards

    /// <summary>
    ///   Determines whether the session can close.
    /// </summary>
    async Task<bool> CanCloseAsync(CancellationToken cancellationToken)
    {
        var result = await CloseAsync(cancellationToken);
        // Only a close that fully succeeds lets the application close.
        return result == SessionOperationResult.Succeeded;
    }

    #endregion
}
