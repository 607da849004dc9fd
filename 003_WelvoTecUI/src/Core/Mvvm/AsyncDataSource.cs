using System.Reactive.Linq;
using CommunityToolkit.Mvvm.ComponentModel;

namespace WelvoTec.UI.Core.Mvvm
{
    /// <summary>
    /// Provides a base implementation of <see cref="IAsyncDataSource{T}"/>.
    /// </summary>
    /// <typeparam name="T">The data type.</typeparam>
    internal abstract class AsyncDataSource<T> : ObservableObject, IAsyncDataSource<T>
    {
        private IObservable<IAsyncData<T>>? data;

        /// <summary>
        /// Creates an observable collection of <see cref="IAsyncData{T}"/> for the current configuration.
        /// </summary>
        /// <returns>The observable collection.</returns>
        protected abstract IObservable<IAsyncData<T>> CreateDataObservable();

        /// <inheritdoc/>
        public IObservable<IAsyncData<T>> Data => this.data ??= this.CreateDataObservable().Replay(1).RefCount();
    }
}
