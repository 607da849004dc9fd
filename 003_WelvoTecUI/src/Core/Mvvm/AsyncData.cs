using System.Threading;
using System.Threading.Tasks;
using Nito.AsyncEx;

namespace WelvoTec.UI.Core.Mvvm
{
    /// <summary>
    /// Provides factory methods for creating instances of <see cref="IAsyncData{T}"/>.
    /// </summary>
    internal static class AsyncData
    {
        /// <summary>
        /// The factory runs at most once, on the first successful request, and the result is shared
        /// by all later callers.
        /// </summary>
        public static AsyncData<T> FromFactory<T>(Func<IProgress<IProgressInfo>, CancellationToken, Task<T>> factory)
            => new(factory);
    }

    internal class AsyncData<T> : IAsyncData<T>
    {
        private readonly Func<IProgress<IProgressInfo>, CancellationToken, Task<T>> factory;
        private T? value;
        private bool hasValue;
        private readonly AsyncLock mutex = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncData{T}"/> class.
        /// </summary>
        /// <param name="factory">The data factory.</param>
        /// <exception cref="ArgumentNullException"><paramref name="factory"/> is <see langword="null"/>.</exception>
        public AsyncData(Func<IProgress<IProgressInfo>, CancellationToken, Task<T>> factory)
        {
            this.factory = factory ?? throw new ArgumentNullException(nameof(factory));
        }

        /// <inheritdoc/>
        public async Task<T> GetValueAsync(IProgress<IProgressInfo> progress, CancellationToken cancellationToken)
        {
            // The lock makes concurrent callers wait for the first load instead of starting their
            // own.
            using (await this.mutex.LockAsync(cancellationToken))
            {
                if (!this.hasValue)
                {
                    // If the factory throws or is cancelled, hasValue stays false and the next
                    // call tries again.
                    this.value = await this.factory(progress, cancellationToken);
                    this.hasValue = true;
                }

                // Later callers get the cached value, and the progress and token they pass are not
                // used.
                return this.value;
            }
        }
    }
}
