/*
 * Creates, opens, checks, copies and deletes the SQLite files that hold profiler data. Every
 * connection goes through one private factory that turns off pooling and registers the custom
 * collations and functions. Create writes the schema and stamps format headers in one transaction.
 * Open checks those headers and can load an object cache under a read transaction. Complete
 * switches the file out of WAL mode once writing has finished.
 */
using Microsoft.Data.Sqlite;

using WelvoTec.Foundation.Data.Sql.Collations;
using WelvoTec.Foundation.Data.Sql.Functions;

using WelvoTec.Foundation.Resources;

using WelvoTec.Foundation.Data.Objects;

namespace WelvoTec.Foundation.Data;

public class ProfilerDatabase : IProfilerDatabase
{
    private ProfilerDatabase(string fileName, IProfilerObjectCache objects)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        FileName = Path.GetFullPath(fileName);
        Objects = objects ?? throw new ArgumentNullException(nameof(objects));
    }

    public string FileName { get; }
    public IProfilerObjectCache Objects { get; }

    private static IProfilerDatabaseConnection OpenConnection(
        string fileName,
        SqliteOpenMode openMode)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        // Pooling is off so that disposing a connection releases the file, which Delete, Copy and
        // the journal mode switch depend on.
        var builder = new SqliteConnectionStringBuilder()
        {
            DataSource = fileName,
            Mode = openMode,
            Pooling = false
        };

        var underlyingConnection = new SqliteConnection(builder.ConnectionString);
        try
        {
            underlyingConnection.DefaultTimeout = 0;
            underlyingConnection.Open();

            // Custom collations and functions exist per connection in SQLite, so each new
            // connection registers them again.
            SqlCollations.Register(underlyingConnection);
            SqlFunctions.Register(underlyingConnection);

            return new ProfilerDatabaseConnection(underlyingConnection);
        }
        catch
        {
            // Disposes the half-opened connection before rethrowing, so a failed registration
            // leaves no file handle open.
            underlyingConnection.Dispose();
            throw;
        }
    }

    public static ProfilerDatabase Create(string fileName)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        //sqlite will reuse existing file
        Delete(fileName);

        using (var connection = OpenConnection(fileName, SqliteOpenMode.ReadWriteCreate))
        {
            // Set before the transaction, because SQLite cannot change into WAL mode inside one.
            connection.ExecuteNonQuery("pragma journal_mode = wal;");

            using (var transaction = connection.BeginTransaction(LockMode.Write))
            {
                // Schema and headers commit together, so a failure leaves no partly initialized
                // database.
                connection.ExecuteNonQuery(ProfilerResources.CreateDatabaseScript);

                connection.Headers.FormatIdentifier = FormatIdentifier;
                connection.Headers.FormatVersion = LibraryFormatVersion;

                transaction.Commit();
            }
        }

        return new ProfilerDatabase(fileName, new ProfilerObjectCache());
    }

    private static void CheckFormat(IProfilerDatabaseConnection connection)
    {
        try
        {
            // Identifier is checked first, so a foreign file reports an identifier error rather
            // than a version error.
            if (connection.Headers.FormatIdentifier != FormatIdentifier)
                throw new ProfilerDatabaseFormatException("Invalid file format identifier.");

            var formatVersion = connection.Headers.FormatVersion;
            if (formatVersion != LibraryFormatVersion)
                throw new ProfilerDatabaseFormatException("Invalid file format version.", formatVersion);
        }
        catch (Exception ex) when (ex is not ProfilerDatabaseFormatException)
        {
            throw new ProfilerDatabaseFormatException("Cannot read format headers.", ex);
        }
    }

    public static ProfilerDatabase Open(string fileName)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        return Open(fileName, objects: null);
    }

    public static ProfilerDatabase Open(string fileName, IProfilerObjectCache? objects)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        try
        {
            using var connection = OpenConnection(fileName, SqliteOpenMode.ReadWrite);
            // A read transaction gives the format check and the cache refresh one consistent view
            // of the file.
            using var transaction = connection.BeginTransaction(LockMode.Read);

            CheckFormat(connection);

            if (objects is null)
            {
                // Only built when the caller passes no cache; a supplied cache is used as is,
                // without a refresh.
                var cache = new ProfilerObjectCache();
                cache.Refresh(connection);
                objects = cache;
            }
        }
        catch (SqliteException ex) when (ex.SqliteErrorCode == 26)
        {
            throw new ProfilerDatabaseFormatException("The file being opened does not appear to be an SQLite database file.", ex);
        }

        return new ProfilerDatabase(fileName, objects);
    }

    public static Guid FormatIdentifier { get; } = new Guid("D5245019-2B8E-4349-9F82-FA1CFC62DC82");
    public static int LibraryFormatVersion { get; } = 2;

    public IProfilerDatabaseConnection OpenConnection()
    {
        return OpenConnection(FileName, SqliteOpenMode.ReadWrite);
    }

    internal void Complete()
    {
        using var connection = OpenConnection();
        var journalMode = connection.ExecuteScalar<string>("pragma journal_mode = delete;");
        if (!string.Equals(journalMode, "delete", StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException("Switching to journal mode 'delete' failed.");
    }

    void IProfilerDatabase.Complete()
    {
        Complete();
    }

    public static void Copy(string sourceFileName, string destinationFileName)
    {
        ArgumentNullException.ThrowIfNull(sourceFileName);
        ArgumentNullException.ThrowIfNull(destinationFileName);

        using var sourceConnection = OpenConnection(sourceFileName, SqliteOpenMode.ReadOnly);
        using var destinationConnection = OpenConnection(destinationFileName, SqliteOpenMode.ReadWriteCreate);

        // Uses SQLite's online backup, replacing the destination's contents with a full copy of
        // the source.
        sourceConnection.UnderlyingConnection.BackupDatabase(destinationConnection.UnderlyingConnection);
    }

    public static void Delete(string fileName)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        if (File.Exists(fileName))
        {
            File.Delete(fileName);
        }

        string[] additionalFileExtensions = new[]
        {
            "-journal",
            "-wal",
            "-shm"
        };

        foreach (var additionalFileExtension in additionalFileExtensions)
        {
            // For "a.db" this checks "a.db-journal", "a.db-wal" and "a.db-shm".
            string additionalFileName = fileName + additionalFileExtension;
            if (File.Exists(additionalFileName))
            {
                File.Delete(additionalFileName);
            }
        }
    }
}
