/*
 * Base window view model holding a window settings object, a change-notifying title, and an active
 * flag that drives the OnActivated and OnDeactivated hooks. Close closes nothing itself: it raises
 * CloseRequested with a null dialog result for the view to handle. CanCloseAsync returns true
 * unless a subclass overrides it.
 */
using System.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm;

internal abstract partial class WindowViewModel : ViewModel, IWindowViewModel
{
    [ObservableProperty]
    private bool isActive;
    private string title = string.Empty;

    protected WindowViewModel(IWindowSettings windowSettings)
    {
        WindowSettings = windowSettings ?? throw new ArgumentNullException(nameof(windowSettings));

        // A minimized saved state is reset to Normal so the window does not open minimized.
        if (windowSettings.WindowState == WindowState.Minimized)
            windowSettings.WindowState = WindowState.Normal;
    }

    public IWindowSettings WindowSettings { get; }

    protected virtual void OnActivated()
    {
    }

    protected virtual void OnDeactivated()
    {
    }

    public event EventHandler<CloseRequestedEventArgs>? CloseRequested;

    protected virtual void OnCloseRequested(CloseRequestedEventArgs e) => CloseRequested?.Invoke(this, e);

    public void Close() => OnCloseRequested(new CloseRequestedEventArgs(null));

    public virtual Task<bool> CanCloseAsync(bool? dialogResult, CancellationToken cancellationToken = default)
        => Task.FromResult(true);

    public string Title
    {
        get => title;
        protected set => SetProperty(ref title, value);
    }

    partial void OnIsActiveChanged(bool value)
    {
        if (value)
            OnActivated();
        else
            OnDeactivated();
    }
}
