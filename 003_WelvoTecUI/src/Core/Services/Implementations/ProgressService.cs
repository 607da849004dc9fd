/*
 * Keeps a list of running operations for display. Each ShowProgress call adds one entry and
 * returns a handle whose disposal removes that entry again.
 */
using WelvoTec.Shared;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Displays progress information.
    /// </summary>
    internal class ProgressService : IProgressService
    {
        private readonly BindableCollection<IProgressInfo> operations = [];

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressService"/> class.
        /// </summary>
        public ProgressService()
        {
            // Consumers get a read-only wrapper over the same list, so they see every addition and
            // removal but cannot change the list.
            this.Operations = new ReadOnlyBindableCollection<IProgressInfo>(this.operations);
        }

        /// <inheritdoc/>
        public IReadOnlyBindableList<IProgressInfo> Operations { get; }

        /// <inheritdoc/>
        public IDisposable ShowProgress(IProgressInfo progress)
        {
            ArgumentNullException.ThrowIfNull(progress, nameof(progress));

            this.operations.Add(progress);
            // Removal uses the exact progress object that was added.
            return new DisposeAction(() => this.operations.Remove(progress));
        }
    }
}
