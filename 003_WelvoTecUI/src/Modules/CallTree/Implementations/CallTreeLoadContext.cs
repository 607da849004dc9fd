using Nito.AsyncEx;
using WelvoTec.Foundation.Data;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.CallTree.Implementations
{
    using Session.Interfaces;

    /// <summary>
    /// Provides context used while loading trees.
    /// </summary>
    internal class CallTreeLoadContext : ICallTreeLoadContext
    {
        /// <summary>
        /// A mutex which ensures only one query uses the <see cref="Connection"/> and <see cref="Transaction"/> at a time.
        /// </summary>
        private readonly AsyncLock mutex = new();

        /// <summary>
        /// Initializes a new instance of the <see cref="CallTreeLoadContext"/> class.
        /// </summary>
        /// <param name="connection">
        /// The database connection on which to execute queries.
        /// </param>
        /// <param name="transaction">
        /// The database transaction in which to execute queries.
        /// </param>
        /// <param name="threadFilterTable">
        /// The database thread filter table.
        /// </param>
        public CallTreeLoadContext(ISessionDatabaseConnection connection, ISessionDatabaseTransaction transaction, IThreadFilterTable threadFilterTable)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            Transaction = transaction ?? throw new ArgumentNullException(nameof(transaction));
            ThreadFilterTable = threadFilterTable ?? throw new ArgumentNullException(nameof(threadFilterTable));
        }

        /// <summary>
        /// Gets the database connection on which queries are executed.
        /// </summary>
        public ISessionDatabaseConnection Connection { get; }

        /// <summary>
        /// Gets the database transaction in which queries are executed.
        /// </summary>
        public ISessionDatabaseTransaction Transaction { get; }

        /// <summary>
        /// Gets the database thread filter table.
        /// </summary>
        public IThreadFilterTable ThreadFilterTable { get; }

        /// <inheritdoc />
        public async ValueTask DisposeAsync()
        {
            // Disposal runs in the reverse order of creation: the table, then the transaction,
            // then the connection. Each one depends on the one created before it.
            await ThreadFilterTable.DisposeAsync();
            await Transaction.DisposeAsync();
            await Connection.DisposeAsync();
        }

        /// <inheritdoc />
        public AwaitableDisposable<IDisposable> LockAsync(CancellationToken cancellationToken = default)
        {
            // Every query on the shared connection must hold this lock, because the connection and
            // transaction are used by one query at a time.
            return mutex.LockAsync(cancellationToken);
        }

        /// <summary>
        /// Creates a <see cref="CallTreeLoadContext"/> for the specified session <paramref name="database"/>.
        /// </summary>
        /// <param name="database">
        /// The session database.
        /// </param>
        /// <param name="threadFilter">
        /// The thread filter.
        /// </param>
        /// <param name="cancellationToken">
        /// The cancellation token.
        /// </param>
        /// <returns>
        /// The created <see cref="CallTreeLoadContext"/>.
        /// </returns>
        public static async Task<CallTreeLoadContext> CreateAsync(ISessionDatabase database, IThreadFilter threadFilter, CancellationToken cancellationToken = default)
        {
            ArgumentNullException.ThrowIfNull(database);
            ArgumentNullException.ThrowIfNull(threadFilter);

            ISessionDatabaseConnection? connection = null;
            ISessionDatabaseTransaction? transaction = null;
            IThreadFilterTable? threadFilterTable = null;
            try
            {
                connection = await database.OpenConnectionAsync(cancellationToken);
                // A read transaction gives all queries made through this context the same view of
                // the data.
                transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken);

                // The thread filter table is created on this connection so that queries in the
                // same transaction can see it by name.
                threadFilterTable = await threadFilter.CreateTableAsync(connection, cancellationToken);
            }
            catch
            {
                // If any step fails, the resources created so far are disposed in reverse order
                // and the exception is rethrown, so a partial context never leaks.
                if (threadFilterTable != null)
                    await threadFilterTable.DisposeAsync();
                if (transaction != null)
                    await transaction.DisposeAsync();
                if (connection != null)
                    await connection.DisposeAsync();
                throw;
            }

            // Once this returns, the new context owns all three resources and disposes them.
            return new CallTreeLoadContext(connection, transaction, threadFilterTable);
        }
    }
}
