/*
 * Attaches to one window and its view model for the window's lifetime: it mirrors activation and
 * the title, and routes every close through the view model. A close moves through None, Requested,
 * Confirmed and Closed. The window's own Closing event is cancelled until Close is called, and
 * CloseConfirmed tells the owner it may now call Close. Each binding step records an undo action,
 * and Dispose runs these in reverse order.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Contains information about a window.
    /// </summary>
    internal class WindowInfo : IDisposable
    {
        private bool disposed;
        private bool? dialogResult;
        /// <summary>
        /// Undo actions added by the Bind methods; dispose runs the last-added one first.
        /// </summary>
        private readonly List<Action> disposeActions = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowInfo"/> class.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <exception cref="ArgumentNullException"><paramref name="window"/> is <see langword="null"/>.</exception>
        public WindowInfo(Window window)
        {
            this.Window = window ?? throw new ArgumentNullException(nameof(window));
            this.View = this.Window.Content as WindowView;
            // The view's data context wins. The window's own data context is used only when there
            // is no view, or when the view's context is not a window view model.
            this.ViewModel = this.View?.DataContext as IWindowViewModel ?? window.DataContext as IWindowViewModel;

            this.BindIsActive();
            this.BindCloseRequested();
            this.BindProperties();
            this.BindClosing();

            // Saved placement is restored only after the events are hooked, and it is saved again
            // in BeginClose once a close is confirmed.
            this.ViewModel?.WindowSettings.Restore(window);
        }

        /// <summary>
        /// Gets the window.
        /// </summary>
        public Window Window { get; }

        /// <summary>
        /// Gets the view.
        /// </summary>
        public WindowView? View { get; }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        public IWindowViewModel? ViewModel { get; }

        /// <inheritdoc/>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases both managed and unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> to release both managed and unmanaged resources; otherwise, <see langword="false"/> to
        /// release only unmanaged resources.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls do nothing, so each undo action runs at most once.
            if (this.disposed)
                return;

            if (disposing)
            {
                foreach (Action dispose in this.disposeActions.AsEnumerable().Reverse())
                    dispose();
            }

            this.disposed = true;
        }

        private void BindIsActive()
        {
            this.Window.Activated += this.Window_IsActiveChanged;
            this.Window.Deactivated += this.Window_IsActiveChanged;
            this.disposeActions.Add(() =>
            {
                this.Window.Activated -= this.Window_IsActiveChanged;
                this.Window.Deactivated -= this.Window_IsActiveChanged;
            });
        }

        private void Window_IsActiveChanged(object? sender, EventArgs e)
        {
            // Activated and Deactivated share this handler, which copies the window's current
            // IsActive instead of inferring it from which event fired.
            if (this.ViewModel is not null)
                this.ViewModel.IsActive = this.Window.IsActive;
        }

        private void BindCloseRequested()
        {
            if (this.ViewModel is not null)
            {
                this.ViewModel.CloseRequested += this.ViewModel_CloseRequested;
                this.disposeActions.Add(() =>
                {
                    this.ViewModel.CloseRequested -= this.ViewModel_CloseRequested;
                });
            }
        }

        private void ViewModel_CloseRequested(object? sender, CloseRequestedEventArgs e)
        {
            // Requests that arrive while a close is already under way are ignored.
            if (this.CloseStatus == WindowCloseStatus.None)
                this.BeginClose(e.Result);
        }

        private void BindProperties()
        {
            DependencyProperty titleProperty = Window.TitleProperty;

            if (this.ViewModel is not null)
            {
                this.BindWindowToViewModel(titleProperty, nameof(IWindowViewModel.Title));
                this.disposeActions.Add(() => this.ClearWindowBinding(titleProperty));
            }
        }

        private void BindWindowToViewModel(DependencyProperty dp, string viewModelPath, BindingMode mode = BindingMode.Default)
        {
            Binding binding = new Binding(viewModelPath)
            {
                Source = this.ViewModel,
                Mode = mode
            };

            this.Window.SetBinding(dp, binding);
        }

        private void ClearWindowBinding(DependencyProperty dp)
        {
            BindingOperations.ClearBinding(this.Window, dp);
        }

        /// <summary>
        /// Gets the close status of the window.
        /// </summary>
        public WindowCloseStatus CloseStatus { get; private set; }

        private void BindClosing()
        {
            this.Window.Closing += this.Window_Closing;
            this.disposeActions.Add(() =>
            {
                this.Window.Closing -= this.Window_Closing;
            });
        }

        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            // A close started outside the view model, such as from the window's system menu,
            // enters the same asynchronous path, with no dialog result.
            if (this.CloseStatus == WindowCloseStatus.None) // window closed by actions outside the application
                this.BeginClose();

            // Every close that did not come through Close is cancelled. The window really closes
            // later, once the view model agrees and Close sets the status to Closed.
            if (this.CloseStatus != WindowCloseStatus.Closed)
                e.Cancel = true;
        }

        private async void BeginClose(bool? dialogResult = null)
        {
            if (this.CloseStatus != WindowCloseStatus.None)
                return;

            this.CloseStatus = WindowCloseStatus.Requested;
            // Yielding lets the current Closing handler return, and cancel the close, before the
            // view model is asked.
            await Dispatcher.Yield(DispatcherPriority.Normal);
            if (await this.CanCloseAsync(dialogResult))
            {
                // The view is told first, then placement is saved and the result is kept for
                // Close. The status becomes Confirmed before listeners are notified, so any
                // listener that checks CloseStatus already sees Confirmed.
                this.View?.OnClosing();
                this.ViewModel?.WindowSettings.Save(this.Window);
                this.dialogResult = dialogResult;
                this.CloseStatus = WindowCloseStatus.Confirmed;
                this.OnCloseConfirmed();
            }
            else
            {
                // On refusal or cancellation the status goes back to None, so a later request can
                // start over.
                this.CloseStatus = WindowCloseStatus.None;
            }
        }

        private async Task<bool> CanCloseAsync(bool? dialogResult)
        {
            if (this.ViewModel is null)
                return true;

            try
            {
                return await this.ViewModel.CanCloseAsync(dialogResult);
            }
            catch (OperationCanceledException)
            {
                // Cancellation during the view model's check counts as a refusal.
                return false;
            }
        }

        /// <summary>
        /// Occurs when closing the window has been confirmed.
        /// </summary>
        public event EventHandler? CloseConfirmed;

        /// <summary>
        /// Raises the <see cref="CloseConfirmed"/> event.
        /// </summary>
        protected virtual void OnCloseConfirmed()
        {
            this.CloseConfirmed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Close()
        {
            // Closed is set first so the Closing handler lets this close through. On a window
            // shown with ShowDialog, setting DialogResult to a new value closes it. When the value
            // is unchanged, for example null on the main window, Close is called instead.
            this.CloseStatus = WindowCloseStatus.Closed;
            if (this.Window.DialogResult != this.dialogResult)
                this.Window.DialogResult = this.dialogResult;
            else
                this.Window.Close();
        }
    }
}
