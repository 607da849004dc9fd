/*
 * Adds two helpers on an invoke context: one builds a statistic reader for the current maximum
 * snapshot id, the other creates a temporary id table on the context's connection.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Reading;

namespace WelvoTec.UI.Modules.Session.Interfaces;

internal static class SessionDatabaseInvokeContextExtensions {
	extension(ISessionDatabaseInvokeContext invokeContext) {
		public IMultiStatisticReader CreateStatisticReader(string threadFilterTableName) {
			ArgumentNullException.ThrowIfNull(invokeContext);
			ArgumentNullException.ThrowIfNull(threadFilterTableName);

			// Cancellation is checked before the snapshot query runs. The maximum id, which may be
			// null, is passed unchanged to the two-argument CreateStatisticReader.
			invokeContext.CancellationToken.ThrowIfCancellationRequested();
			long? maxSnapshotId = invokeContext.Snapshots.GetMaxSnapshotId();
			return invokeContext.CreateStatisticReader(threadFilterTableName, maxSnapshotId);
		}

		public IDisposable CreateTemporaryIdTable(string tableName, IEnumerable<long> ids) {
			ArgumentNullException.ThrowIfNull(invokeContext);
			ArgumentException.ThrowIfNullOrEmpty(tableName);
			ArgumentNullException.ThrowIfNull(ids);

			return invokeContext.Connection.CreateTemporaryIdTable(tableName, ids, invokeContext.CancellationToken);
		}
	}
}
