using CommunityToolkit.Mvvm.Messaging;
using Nito.AsyncEx;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    using Data.Interfaces;
    using Session.Interfaces;

    /// <summary>
    /// Provides a call tree.
    /// </summary>
    internal class CallTreeTree : CallGridTree, ICallTreeTree
    {
        /// <summary>
        /// The number of consumers of <see cref="loadContext"/>.
        /// </summary>
        private int loadContextCount;

        /// <summary>
        /// Provides context used by call tree items while loading from the database.
        /// </summary>
        private CallTreeLoadContext? loadContext;

        /// <summary>
        /// A mutex which ensures exclusive access to <see cref="loadContextCount"/> and other items.
        /// This mutex must be taken before accessing any of these items.
        /// </summary>
        private readonly AsyncLock loadContextLock = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="CallTreeTree"/> class.
        /// </summary>
        /// <param name="database">
        /// The session database.
        /// </param>
        /// <param name="displayTimeType">
        /// An observable providing the current display time type.
        /// </param>
        /// <param name="displayTimeFormat">
        /// An observable providing the current display time format.
        /// </param>        
        /// <param name="displayProgrammingLanguage">
        /// An observable providing the current display program language.
        /// </param>
        /// <param name="itemComparerFactory">
        /// A comparer factory.
        /// </param>
        /// <param name="deferService">
        /// A service that allows execution to be deferred to later.
        /// </param>
        /// <param name="callIconService">
        /// The call icon service.
        /// </param>
        /// <param name="callStringService">
        /// The call string service.
        /// </param>
        /// <param name="messenger">
        /// The messenger.
        /// </param>
        /// <param name="threadFilter">
        /// The thread filter.
        /// </param>
        /// <param name="timeRange">
        /// The time range.
        /// </param>
        /// <param name="maxSnapshotId">
        /// The maximum call tree snapshot ID, inclusive.
        /// </param>
        public CallTreeTree(ISessionDatabase database,
            IObservable<ProfilerTimeType> displayTimeType,
            IObservable<ProfilerTimeFormat> displayTimeFormat,
            IObservable<ProgrammingLanguage> displayProgrammingLanguage,
            ICallGridItemComparerFactory itemComparerFactory,
            IDeferService deferService,
            ICallIconService callIconService,
            ICallStringService callStringService,
            IMessenger messenger,
            IThreadFilter threadFilter,
            Range<PreciseTimeSpan> timeRange,
            long? maxSnapshotId) : base(database, displayTimeType, displayTimeFormat, displayProgrammingLanguage, itemComparerFactory, deferService, callIconService, callStringService, messenger)
        {
            ThreadFilter = threadFilter ?? throw new ArgumentNullException(nameof(threadFilter));
            TimeRange = timeRange;
            MaxSnapshotId = maxSnapshotId;
        }

        /// <inheritdoc />
        public IThreadFilter ThreadFilter { get; }

        /// <inheritdoc />
        public Range<PreciseTimeSpan> TimeRange { get; }

        /// <inheritdoc />
        public long? MaxSnapshotId { get; }

        /// <inheritdoc />
        public ICallTreeLoadContext LoadContext => loadContext ?? throw new InvalidOperationException($"Call {nameof(BeginLoadingAsync)} before accessing the {nameof(LoadContext)} property.");

        /// <inheritdoc />
        public async Task<IAsyncDisposable> BeginLoadingAsync(CancellationToken cancellationToken = default)
        {
            // Reference counting lets overlapping loads share one connection, transaction and
            // filter table. Each caller must dispose the returned handle exactly once.
            using (await loadContextLock.LockAsync(cancellationToken))
            {
                // The first consumer creates the context. If creation throws, the count is not
                // incremented and loadContext stays unset.
                if (loadContextCount == 0)
                    loadContext = await CallTreeLoadContext.CreateAsync(Database, ThreadFilter, cancellationToken);
                loadContextCount++;
                // The handle calls EndLoadingAsync, which decrements the count under the same
                // lock.
                return new AsyncDisposeAction(EndLoadingAsync);
            }
        }

        /// <summary>
        /// Ends loading.
        /// Should be called once for each call to <see cref="BeginLoadingAsync"/>.
        /// </summary>
        /// <returns>
        /// The task object representing the asynchronous operation.
        /// </returns>
        private async Task EndLoadingAsync()
        {
            // No cancellation token is passed, because releasing a reference must not be cancelled
            // or the count would never reach zero.
            using (await loadContextLock.LockAsync())
            {
                loadContextCount--;
                // The last consumer disposes the context and clears it, so the next
                // BeginLoadingAsync opens a fresh connection and transaction that see newer data.
                if (loadContextCount == 0)
                {
                    await loadContext!.DisposeAsync();
                    loadContext = null;
                }
            }
        }
    }
}
