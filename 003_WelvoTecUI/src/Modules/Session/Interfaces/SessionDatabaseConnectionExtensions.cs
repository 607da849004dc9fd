/*
 * Lets code run single commands, batches, scalars and row queries on an open session connection
 * and await the outcome. Each method checks its arguments, then wraps one synchronous call on the
 * context's Connection in a delegate. That delegate goes to the connection's InvokeAsync together
 * with the caller's token. Results are produced inside the delegate, so nothing is read from the
 * database after it returns.
 */
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.Session.Interfaces;

internal static class SessionDatabaseConnectionExtensions {
	extension(ISessionDatabaseConnection connection) {
		// The receiver is checked too, since an extension member can be called on a null
		// reference.
		public async Task<int> ExecuteNonQueryAsync(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteNonQuery(commandText), cancellationToken);
		}

		// The overloads taking parameterValues reject null, so a command without parameters must
		// use the overload without that argument.
		public async Task<int> ExecuteNonQueryAsync(string commandText, object parameterValues, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteNonQuery(commandText, parameterValues), cancellationToken);
		}

		public async Task<int> ExecuteNonQueriesAsync<TParameter>(string commandText, IEnumerable<TParameter> parameterValues,
			CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			// The sequence is enumerated once, into a new list, before the delegate is built, so a
			// lazy sequence is not evaluated inside the invoke. The batch call receives the
			// context's token rather than the caller's.
			List<TParameter> parameterValuesCopy = parameterValues.ToList();
			return await connection.InvokeAsync(_ =>
					_.Connection.ExecuteNonQueries(commandText, parameterValuesCopy, _.CancellationToken), cancellationToken);
		}

		public async Task<TResult?> ExecuteScalarAsync<TResult>(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteScalar<TResult>(commandText), cancellationToken);
		}

		public async Task<TResult?> ExecuteScalarAsync<TResult>(string commandText, object parameterValues, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteScalar<TResult>(commandText, parameterValues), cancellationToken);
		}

		public async Task<TryResult<TResult>> TryExecuteScalarAsync<TResult>(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);

			// An async method or lambda cannot pass an out parameter back, so the success flag and
			// the value are packed into a TryResult and returned together.
			return await connection.InvokeAsync(_ => {
						bool success = _.Connection.TryExecuteScalar(commandText, out TResult? value);
						return new TryResult<TResult>(success, value);
					}, cancellationToken);
		}

		public async Task<TryResult<TResult>> TryExecuteScalarAsync<TResult>(string commandText, object parameterValues,
			CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			return await connection.InvokeAsync(_ => {
						bool success = _.Connection.TryExecuteScalar(commandText, parameterValues, out TResult? value);
						return new TryResult<TResult>(success, value);
					}, cancellationToken);
		}

		// ToList buffers every row inside the delegate, so the returned sequence can be enumerated
		// after the invoke is over. For example, a 500-row query yields a 500-item list before the
		// task completes.
		public async Task<IEnumerable<TResult>> ExecuteQueryAsync<TResult>(string commandText, CancellationToken cancellationToken = default)
			where TResult : new() {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteQuery<TResult>(commandText).ToList(), cancellationToken);
		}

		public async Task<IEnumerable<TResult>> ExecuteQueryAsync<TResult>(string commandText, object parameterValues,
			CancellationToken cancellationToken = default) where TResult : new() {
			ArgumentNullException.ThrowIfNull(connection);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			return await connection.InvokeAsync(_ => _.Connection.ExecuteQuery<TResult>(commandText, parameterValues).ToList(), cancellationToken);
		}
	}
}
