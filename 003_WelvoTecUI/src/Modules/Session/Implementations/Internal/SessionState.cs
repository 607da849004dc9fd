/*
 * Holds the shared state of one session for the session services: their references, a bindable
 * lock, and the current database source and profiler session as observable properties. While a
 * profiler session is set, a one-second timer checks free space in the database's directory. If
 * the disk is full, the timer callback stops the session under the lock and tells the user.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;
using WelvoTec.Foundation.Session;
using ITimer = WelvoTec.UI.Core.Services.Interfaces.ITimer;

namespace WelvoTec.UI.Modules.Session.Implementations.Internal;

internal partial class SessionState : ObservableObject, ISessionState
{
    /// <summary>
    /// The timer is created in the constructor, and OnProfilerSessionChanged switches it on and
    /// off.
    /// </summary>
    private readonly ITimer diskSpaceTimer;
    private readonly IMessageBoxService messageBoxService;
    private ISessionDatabaseSource? databaseSource;

    public SessionState(ISessionNewService newService, ISessionOpenService openService, ISessionCloseService closeService, ISessionSaveService saveService, ISessionStartService startService, ISessionStopService stopService, ISessionHelperService helperService, IMessageBoxService messageBoxService, ITimerService timerService, IBindableLock @lock)
    {
        NewService = newService ?? throw new ArgumentNullException(nameof(newService));
        OpenService = openService ?? throw new ArgumentNullException(nameof(openService));
        CloseService = closeService ?? throw new ArgumentNullException(nameof(closeService));
        SaveService = saveService ?? throw new ArgumentNullException(nameof(saveService));
        StartService = startService ?? throw new ArgumentNullException(nameof(startService));
        StopService = stopService ?? throw new ArgumentNullException(nameof(stopService));
        HelperService = helperService ?? throw new ArgumentNullException(nameof(helperService));
        this.messageBoxService = messageBoxService ?? throw new ArgumentNullException(nameof(messageBoxService));
        Lock = @lock ?? throw new ArgumentNullException(nameof(@lock));

        ArgumentNullException.ThrowIfNull(timerService);
        // CheckDiskSpace runs every second, but only while the timer is enabled.
        diskSpaceTimer = timerService.CreateTimer(TimeSpan.FromSeconds(1), CheckDiskSpace);
    }

    public ISessionNewService NewService { get; }

    public ISessionOpenService OpenService { get; }

    public ISessionCloseService CloseService { get; }

    public ISessionSaveService SaveService { get; }

    public ISessionStartService StartService { get; }

    public ISessionStopService StopService { get; }

    public ISessionHelperService HelperService { get; }

    public IBindableLock Lock { get; }

    public ISessionDatabaseSource? DatabaseSource
    {
        get
        {
            return databaseSource;
        }
        set
        {
            // SetProperty raises a change notification only when the value actually differs. That
            // notification is what re-evaluates commands observing DatabaseSource, such as the
            // start command.
            SetProperty(ref databaseSource, value);
        }
    }

    /// <summary>
    /// The generated setter calls OnProfilerSessionChanged, which keeps the timer in step with the
    /// session.
    /// </summary>
    [ObservableProperty]
    public partial ProfilerSession? ProfilerSession { get; set; }

    /// <summary>
    /// This async void timer callback makes a cheap check without the lock first, so that ticks
    /// with no session or free space cost nothing.
    /// </summary>
    private async void CheckDiskSpace()
    {
        if (DatabaseSource == null || ProfilerSession == null)
            return;

        string? databaseDirectory = Path.GetDirectoryName(DatabaseSource.ProfilerDatabase.FileName);

        if (databaseDirectory != null && HelperService.IsDiskFull(databaseDirectory))
        {
            // Waiting for the lock serialises this stop with start, stop and close operations. The
            // error message appears only if the stop actually succeeded.
            using (await Lock.LockAsync(CancellationToken.None))
            {
                // Recheck condition after lock
                if (ProfilerSession != null)
                {
                    // Stop profiling
                    if (await StopService.TryStopAsync(this, false, cancellationToken: default) == SessionOperationResult.Succeeded)
                    {
                        // Notify user
                        await messageBoxService.ShowErrorAsync(Strings.DiskFullSessionStopMessage);
                    }
                }
            }
        }
    }

    partial void OnProfilerSessionChanged(ProfilerSession? value)
    {
        // The timer runs exactly while a session is set; setting ProfilerSession back to null
        // turns it off.
        diskSpaceTimer.IsEnabled = ProfilerSession != null;
    }
}
