/*
 * Batches database write actions from many callers and runs them on one background loop, each
 * batch inside a single write transaction on a fresh connection. Callers add actions under a
 * shared async lock. The loop wakes when the summed cost reaches the limit, when a flush is
 * requested, or when the write interval ends. It then takes everything queued, releases the lock
 * and runs the batch. Enqueuers wait while the batch is full until the loop takes it, and disposal
 * stops the loop after one last drain of whatever is still queued.
 */
using Nito.AsyncEx;

namespace WelvoTec.Foundation.Data
{
    internal class AsyncDataWriter : IAsyncDisposable
    {
        private readonly IProfilerDatabase database;
        private readonly TimeSpan writeInterval;
        private readonly int batchCostLimit;

        private readonly AsyncLock mutex = new();
        /// <summary>
        /// Sum of the costs of writes queued since the last take; reset to zero whenever the loop
        /// takes the batch.
        /// </summary>
        private int enqueuedBatchCost;
        private readonly List<Action<IProfilerDatabaseConnection>> writes = new();
        private readonly List<TaskCompletionSource> flushes = new();
        /// <summary>
        /// Both condition variables share mutex: canEnqueue wakes enqueuers blocked on a full
        /// batch, and canExecute wakes the loop before its interval ends.
        /// </summary>
        private readonly AsyncConditionVariable canEnqueue;
        private readonly AsyncConditionVariable canExecute;

        private readonly CancellationTokenSource disposeCts = new();
        private readonly Task backgroundWriteTask;

        public AsyncDataWriter(IProfilerDatabase database)
            : this(database, TimeSpan.FromMilliseconds(250), 200)
        { }

        public AsyncDataWriter(
            IProfilerDatabase database,
            TimeSpan writeInterval,
            int batchCostLimit)
        {
            ArgumentOutOfRangeException.ThrowIfLessThan(writeInterval, TimeSpan.Zero);
            ArgumentOutOfRangeException.ThrowIfNegative(batchCostLimit);

            this.database = database ?? throw new ArgumentNullException(nameof(database));
            this.writeInterval = writeInterval;
            this.batchCostLimit = batchCostLimit;

            canEnqueue = new AsyncConditionVariable(mutex);
            canExecute = new AsyncConditionVariable(mutex);

            // Assigned last because the loop immediately uses the lock, lists and condition
            // variables set above.
            backgroundWriteTask = WriteAsync();
        }

        public async ValueTask DisposeAsync()
        {
            disposeCts.Cancel();
            await backgroundWriteTask.ConfigureAwait(false);
        }

        /// <summary>
        /// A limit of zero turns the size trigger off, so batches go out only on the interval, a
        /// flush or disposal. With the default limit of 200 and cost 1 per write, the 200th enqueue
        /// makes the batch full.
        /// </summary>
        private bool IsBatchFull => batchCostLimit != 0 && enqueuedBatchCost >= batchCostLimit;

        public async Task EnqueueAsync(
            Action<IProfilerDatabaseConnection> write,
            CancellationToken cancellationToken = default)
        {
            await EnqueueAsync(write, 1, cancellationToken).ConfigureAwait(false);
        }

        public async Task EnqueueAsync(
            Action<IProfilerDatabaseConnection> write,
            int cost,
            CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(write);
            ArgumentOutOfRangeException.ThrowIfNegativeOrZero(cost);

            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(disposeCts.Token, cancellationToken);
            using (await mutex.LockAsync(linkedCts.Token).ConfigureAwait(false))
            {
                // WaitAsync releases the lock while waiting and holds it again on return; the
                // Notify nudges the loop to take the full batch so this caller can continue.
                while (IsBatchFull)
                {
                    canExecute.Notify();
                    await canEnqueue.WaitAsync(linkedCts.Token).ConfigureAwait(false);
                }

                // Disposal or caller cancellation seen after the wait still aborts before anything
                // is added.
                linkedCts.Token.ThrowIfCancellationRequested();

                writes.Add(write);
                // Fullness is tested before adding, so one write may push past the limit: 199
                // queued plus a cost of 50 gives 249.
                enqueuedBatchCost += cost;

                if (IsBatchFull)
                {
                    canExecute.Notify();
                }
            }
        }

        public async Task FlushAsync(CancellationToken cancellationToken = default)
        {
            using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(disposeCts.Token, cancellationToken);

            var flushCompletionSource = new TaskCompletionSource();

            using (await mutex.LockAsync(linkedCts.Token).ConfigureAwait(false))
            {
                flushes.Add(flushCompletionSource);
                // The loop sees the pending flush and takes the batch without waiting for the
                // interval; this source is completed after that batch runs.
                canExecute.Notify();
            }

            // If disposal starts during this wait, the wait ends with cancellation even though the
            // final drain still completes the source.
            await flushCompletionSource.Task.WaitAsync(linkedCts.Token).ConfigureAwait(false);
        }

        private async Task WriteAsync()
        {
            while (!disposeCts.IsCancellationRequested)
            {
                await WriteAsync(immediately: false).ConfigureAwait(false);
            }

            //flush any remaining writes on dispose
            await WriteAsync(immediately: true).ConfigureAwait(false);
        }

        private async Task WriteAsync(bool immediately)
        {
            List<Action<IProfilerDatabaseConnection>> executingWrites;
            List<TaskCompletionSource> executingFlushes;

            using (await mutex.LockAsync().ConfigureAwait(false))
            {
                // Waits only when nothing is urgent. The wait ends on a notify, after
                // writeInterval, or on disposal, and the lock is held again afterwards even when
                // cancelled, so the take below stays guarded.
                if (!immediately && !IsBatchFull && flushes.Count == 0)
                {
                    using (var timeoutCts = new CancellationTokenSource(writeInterval))
                    using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(disposeCts.Token, timeoutCts.Token))
                    {
                        try
                        {
                            await canExecute.WaitAsync(linkedCts.Token).ConfigureAwait(false);
                        }
                        catch (OperationCanceledException)
                        { }
                    }
                }

                // Copies let the shared lists be cleared and refilled by callers while this batch
                // runs outside the lock.
                executingWrites = writes.ToList();
                executingFlushes = flushes.ToList();

                writes.Clear();
                flushes.Clear();
                enqueuedBatchCost = 0;

                // Wakes all enqueuers blocked on a full batch, since the queued cost is now zero.
                canEnqueue.NotifyAll();
            }

            // Runs outside the lock. If a write throws, the batch is dropped, the pending flushes
            // fail with that exception, and the background task keeps running.
            try
            {
                ExecuteWrites(executingWrites);
            }
            catch (Exception ex)
            {
                foreach (var flush in executingFlushes)
                {
                    flush.SetException(ex);
                }

                return;
            }

            foreach (var flush in executingFlushes)
            {
                // Flushes complete only after the commit, so a flush caller sees every write
                // queued before it; with nothing queued they complete at once.
                flush.SetResult();
            }
        }

        private void ExecuteWrites(IEnumerable<Action<IProfilerDatabaseConnection>> writes)
        {
            // An empty batch opens no connection.
            if (!writes.Any())
                return;

            using var connection = database.OpenConnection();

            connection.ExecuteNonQuery("pragma synchronous = off;");
            connection.ExecuteNonQuery("pragma foreign_keys = off;");

            // Write mode takes the write lock when the transaction begins; if a write throws, the
            // transaction is disposed uncommitted and the whole batch rolls back.
            using (var transaction = connection.BeginTransaction(LockMode.Write))
            {
                foreach (var write in writes)
                {
                    write(connection);
                }

                transaction.Commit();
            }
        }
    }
}
