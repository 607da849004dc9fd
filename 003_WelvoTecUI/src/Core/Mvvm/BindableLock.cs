using System.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using Nito.AsyncEx;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Mvvm
{
    /// <summary>
    /// Coordinates the interaction between multiple threads or tasks that take turns using a resource exclusively.
    /// </summary>
    internal class BindableLock : ObservableObject, IBindableLock
    {
        private bool isLocked;

        // https://stackoverflow.com/a/7092365
        // thread safe onsemaphore acquiring
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        /// <inheritdoc/>
        public AwaitableDisposable<IDisposable> LockAsync(CancellationToken cancellationToken = default)
        {
            return new(this.AcquireLockAsync(cancellationToken));
        }

        private async Task<IDisposable> AcquireLockAsync(CancellationToken cancellationToken)
        {
            await this.semaphore.WaitAsync(cancellationToken);
            // IsLocked is set only after the wait succeeds; a cancelled wait leaves it unchanged.
            this.IsLocked = true;
            return new DisposeAction(this.Unlock);
        }

        /// <inheritdoc/>
        public IDisposable Lock(CancellationToken cancellationToken = default)
        {
            this.semaphore.Wait(cancellationToken);
            this.IsLocked = true;
            return new DisposeAction(this.Unlock);
        }

        private void Unlock()
        {
            // IsLocked is cleared before the semaphore is released, so a waiter that takes the
            // lock right away keeps its true value.
            this.IsLocked = false;
            this.semaphore.Release();
        }

        /// <inheritdoc/>
        public bool IsLocked { get => this.isLocked; private set => SetProperty(ref this.isLocked, value); }
    }
}
