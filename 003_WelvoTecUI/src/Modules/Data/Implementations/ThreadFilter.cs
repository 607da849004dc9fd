/*
 * Common base of all thread filters. It fixes the owning database, an icon key and a bindable
 * display name, and routes table creation through one checked entry point. CreateTableAsync
 * validates its arguments and then calls the subclass's CreateDataStructuresAsync, which builds
 * the SQL objects and returns a table that removes them when disposed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using CommunityToolkit.Mvvm.ComponentModel;

using WelvoTec.Foundation.Data.Sql;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.Data.Implementations;

internal abstract class ThreadFilter : ObservableObject, IThreadFilter
{
    private string displayName;

    protected ThreadFilter(ISessionDatabase database, string displayName, ResourceKey icon)
    {
        Database = database ?? throw new ArgumentNullException(nameof(database
        ));
        this.displayName = displayName ?? throw new ArgumentNullException(nameof(
            displayName));
        Icon = icon ?? throw new ArgumentNullException(nameof(icon
        ));
    }

    public ISessionDatabase Database { get; }

    public ResourceKey Icon { get; }

    public string DisplayName
    {
        get => displayName;
        // Only subclasses may rename the filter, and null is refused, so DisplayName stays
        // non-null as the constructor requires.
        protected set
        {
            ArgumentNullException.ThrowIfNull(value);

            SetProperty(ref displayName, value);
        }
    }

    public async Task<IThreadFilterTable> CreateTableAsync(
        ISessionDatabaseConnection connection,
        string tableName,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(connection);

        ArgumentNullException.ThrowIfNull(tableName);

        // This is a reference comparison: a connection from another database object is refused
        // even if that database compares equal by Equals.
        if (!ReferenceEquals(connection.Database, Database))
        {
            throw new ArgumentException("Thread filter belongs to a different database.", nameof(connection));
        }

        // Subclasses splice tableName straight into SQL text, so only names that SqlHelper accepts
        // are passed on to them.
        if (!SqlHelper.IsValidTableName(tableName))
        {
            throw new ArgumentException($"Invalid table name '{tableName}'.", nameof(tableName));
        }

        return await CreateDataStructuresAsync(connection, tableName, cancellationToken)
            .ConfigureAwait(false);
    }

    protected abstract Task<IThreadFilterTable> CreateDataStructuresAsync(
            ISessionDatabaseConnection connection,
            string tableName,
            CancellationToken cancellationToken);
}
