/*
 * Offers the same calls as the connection extensions, but on the session database itself, each
 * with its own short-lived connection. Every method checks its arguments and awaits
 * OpenConnectionAsync. It then delegates to the matching connection-level call or to InvokeAsync,
 * and disposes the connection through await using once that call has finished or thrown. Two
 * successive calls therefore use two separate connections; work that must share one connection
 * belongs in a single InvokeAsync action.
 */
using WelvoTec.Shared;

namespace WelvoTec.UI.Modules.Session.Interfaces;

internal static class SessionDatabaseExtensions {
	extension(ISessionDatabase database) {
		// The same token goes to opening and to invoking, so cancellation can stop either step.
		public async Task InvokeAsync(Action<ISessionDatabaseInvokeContext> action, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(action);

			// If opening throws, no connection exists and nothing is disposed. Otherwise disposal
			// waits for the awaited invoke, so the action never outlives its connection.
			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			await connection.InvokeAsync(action, cancellationToken);
		}

		// The action's result is handed back only after the connection is disposed, so anything
		// lazy inside that result would run without this connection.
		public async Task<TResult> InvokeAsync<TResult>(Func<ISessionDatabaseInvokeContext, TResult> action,
			CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(action);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.InvokeAsync(action, cancellationToken);
		}

		// A connection is opened for this one command only, and the count from the connection
		// extension is returned unchanged.
		public async Task<int> ExecuteNonQueryAsync(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteNonQueryAsync(commandText, cancellationToken);
		}

		public async Task<int> ExecuteNonQueryAsync(string commandText, object parameterValues, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteNonQueryAsync(commandText, parameterValues, cancellationToken);
		}

		// The whole batch runs on one connection opened once, and the connection extension copies
		// the sequence to a list before invoking.
		public async Task<int> ExecuteNonQueriesAsync<TParameter>(string commandText, IEnumerable<TParameter> parameterValues,
			CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteNonQueriesAsync(commandText, parameterValues, cancellationToken);
		}

		// Each scalar read pays for opening a connection. For example, ten reads in a row open and
		// dispose ten connections, where one InvokeAsync action would use one.
		public async Task<TResult?> ExecuteScalarAsync<TResult>(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteScalarAsync<TResult>(commandText, cancellationToken);
		}

		public async Task<TResult?> ExecuteScalarAsync<TResult>(string commandText, object parameterValues, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteScalarAsync<TResult>(commandText, parameterValues, cancellationToken);
		}

		// The TryResult from the connection extension is returned as built, so callers get the
		// success flag alongside the value.
		public async Task<TryResult<TResult>> TryExecuteScalarAsync<TResult>(string commandText, CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.TryExecuteScalarAsync<TResult>(commandText, cancellationToken);
		}

		public async Task<TryResult<TResult>> TryExecuteScalarAsync<TResult>(string commandText, object parameterValues,
			CancellationToken cancellationToken = default) {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.TryExecuteScalarAsync<TResult>(commandText, parameterValues, cancellationToken);
		}

		public async Task<IEnumerable<TResult>> ExecuteQueryAsync<TResult>(string commandText, CancellationToken cancellationToken = default)
			where TResult : new() {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteQueryAsync<TResult>(commandText, cancellationToken);
		}

		// Rows were already buffered into a list by the connection extension, so the sequence
		// stays usable after this connection is disposed.
		public async Task<IEnumerable<TResult>> ExecuteQueryAsync<TResult>(string commandText, object parameterValues,
			CancellationToken cancellationToken = default) where TResult : new() {
			ArgumentNullException.ThrowIfNull(database);
			ArgumentNullException.ThrowIfNull(commandText);
			ArgumentNullException.ThrowIfNull(parameterValues);

			await using ISessionDatabaseConnection connection = await database.OpenConnectionAsync(cancellationToken);
			return await connection.ExecuteQueryAsync<TResult>(commandText, parameterValues, cancellationToken);
		}
	}
}
