/*
 * A thread filter over a session database, with a display name and an optional icon resource key,
 * that can create itself asynchronously as a named table on a given connection.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Interfaces;

interface IThreadFilter
{
    ISessionDatabase Database { get; }
    string DisplayName { get; }
    ResourceKey? Icon { get; }
    Task<IThreadFilterTable> CreateTableAsync(ISessionDatabaseConnection connection,
        string tableName, CancellationToken cancellationToken = default);
}
