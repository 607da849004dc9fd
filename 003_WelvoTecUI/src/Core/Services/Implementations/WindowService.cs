/*
 * Keeps open windows on a stack, with the main window at the bottom, and makes every push and pop
 * under one async lock. Dialogs and prompts are owned by the top window. A window leaves the stack
 * only when its close is confirmed and it is on top; it is then closed, unhooked, and its view and
 * view model are disposed.
 */
using System.Windows;
using Nito.AsyncEx;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Manages application windows and dialog boxes.
    /// </summary>
    internal class WindowService : IWindowService
    {
        private readonly IApplication application;
        private readonly AsyncLock mutex = new();
        private readonly Stack<WindowInfo> windows = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowService"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <exception cref="ArgumentNullException"><paramref name="application"/> is <see langword="null"/>.</exception>
        public WindowService(IApplication application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
        }

        private WindowInfo? TopWindow => this.windows.TryPeek(out var window) ? window : null;

        /// <inheritdoc/>
        public async Task ShowMainWindowAsync(Window window, CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(window, nameof(window));

            try
            {
                using (await this.mutex.LockAsync(cancellationToken))
                {
                    // Windows whose close was confirmed are popped first, so a main window that is
                    // closing does not count as open.
                    this.PopClosableWindows();

                    if (this.windows.Count > 0)
                        throw new InvalidOperationException("Main window already opened.");

                    this.PushWindow(window);
                    this.application.MainWindow = window;
                }

                window.Show();
            }
            catch (OperationCanceledException)
            {
                // A cancelled wait leaves the window unpushed, so its view and view model are
                // disposed here; the stack will never dispose them.
                DisposeWindow(window);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<bool?> ShowDialogAsync(Window window, CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(window, nameof(window));

            try
            {
                using (await this.mutex.LockAsync(cancellationToken))
                {
                    this.PopClosableWindows();
                    WindowInfo owner = this.TopWindow ?? throw new InvalidOperationException("No main window opened.");

                    if (this.windows.Any(w => w.Window == window))
                        throw new ArgumentException("Window already in window stack.", nameof(window));

                    window.Owner = owner.Window;
                    this.PushWindow(window);
                }

                // ShowDialog runs its own message loop outside the lock, so other calls and close
                // handling can take the lock while the dialog is open.
                return window.ShowDialog();
            }
            catch (OperationCanceledException)
            {
                DisposeWindow(window);
                throw;
            }
        }

        /// <inheritdoc/>
        public async Task<T> ShowPromptAsync<T>(Func<Window, T> showPrompt, CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(showPrompt, nameof(showPrompt));

            using (await this.mutex.LockAsync(cancellationToken))
            {
                this.PopClosableWindows();
                // The prompt is shown while the lock is held, so no window is pushed or popped
                // until it returns. The owner is the top window, or null when the stack is empty.
                return showPrompt(this.TopWindow?.Window!);
            }
        }

        private void PushWindow(Window window)
        {
            WindowInfo windowInfo = new WindowInfo(window);
            windowInfo.CloseConfirmed += this.WindowInfo_CloseConfirmed;
            this.windows.Push(windowInfo);
        }

        /// <summary>
        /// Popping waits for the lock so that it cannot interleave with a Show call.
        /// </summary>
        private async void WindowInfo_CloseConfirmed(object? sender, EventArgs e)
        {
            using (await this.mutex.LockAsync())
            {
                this.PopClosableWindows();
            }
        }

        private void PopClosableWindows()
        {
            // Only confirmed windows at the top are removed. Example: the stack holds a main
            // window and a dialog, and only the main window is confirmed; nothing is popped until
            // the dialog is confirmed too, and then both go.
            for (; ; )
            {
                var topWindow = this.TopWindow;
                if (topWindow is null)
                    break;

                if (topWindow.CloseStatus != WindowCloseStatus.Confirmed)
                    break;

                this.windows.Pop();
                // Close marks the entry Closed so its Closing handler allows the close. Dispose
                // then unhooks the events before the view and view model are disposed.
                topWindow.Close();
                topWindow.Dispose();
                DisposeWindow(topWindow.Window);
            }
        }

        private static void DisposeWindow(Window window)
        {
            DisposeView(window);

            if (window.Content is WindowView popupContent)
                DisposeView(popupContent);
        }

        /// <summary>
        /// The element and its data context are each disposed if they implement IDisposable.
        /// </summary>
        private static void DisposeView(FrameworkElement view)
        {
            (view as IDisposable)?.Dispose();
            (view.DataContext as IDisposable)?.Dispose();
        }
    }
}
