/*
 * Gives the session's database a small surface: the object cache is read from the source's
 * profiler database, and connections come from a delegate supplied at construction.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.Session.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces.Internal;

namespace WelvoTec.UI.Modules.Session.Implementations;

internal class SessionDatabase : ISessionDatabase {
	private readonly ISessionDatabaseSource source;
	private readonly Func<CancellationToken, Task<ISessionDatabaseConnection>> openConnection;

	public SessionDatabase(ISessionDatabaseSource source, Func<CancellationToken, Task<ISessionDatabaseConnection>> openConnection) {
		this.source = source ?? throw new ArgumentNullException(nameof(source));
		this.openConnection = openConnection ?? throw new ArgumentNullException(nameof(openConnection));
	}

	public IProfilerObjectCache Objects => source.ProfilerDatabase.Objects;

	/// <summary>
	/// Each call runs the delegate again and returns what it yields. The caller owns that
	/// connection and must dispose it, as the extension methods do with await using.
	/// </summary>
	public async Task<ISessionDatabaseConnection> OpenConnectionAsync(CancellationToken cancellationToken = default) {
		return await openConnection(cancellationToken);
	}
}
