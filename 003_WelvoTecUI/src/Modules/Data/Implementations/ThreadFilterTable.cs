/*
 * Handle for the SQL objects created by a thread filter. It carries the connection and the view
 * name to query, and DisposeAsync runs the supplied cleanup once.
 */
using System;
using System.Threading.Tasks;

using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal class ThreadFilterTable : IThreadFilterTable
{
    private Func<Task>? disposeAction;

    public ISessionDatabaseConnection Connection { get; }

    public string TableName { get; }

    public ThreadFilterTable(
        ISessionDatabaseConnection connection,
        string tableName,
        Func<Task> disposeAction)
    {
        Connection = connection ?? throw new ArgumentNullException(nameof(connection));
        TableName = tableName ?? throw new ArgumentNullException(nameof (tableName));
        this.disposeAction = disposeAction ?? throw new ArgumentNullException(nameof(disposeAction));
    }

    public async ValueTask DisposeAsync()
    {
        if (disposeAction != null)
        {
            try
            {
                // A cancelled cleanup is treated as finished. Any other exception escapes before
                // the action is cleared, so a later dispose would run it again.
                await disposeAction();
            }
            catch (OperationCanceledException)
            {
            }

            disposeAction = null;
        }
    }
}
