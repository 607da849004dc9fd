using System;
using System.IO;
using WelvoTec.Foundation.Data.Metadata;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can read modules.
/// </summary>
public class ModuleReader : ProfilingReader, IModuleReader
{
    /// <summary>
    /// Initializes a new <see cref="ModuleReader"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <exception cref="ArgumentNullException"><paramref name="connection"/> is <see langword="null"/>.</exception>
    public ModuleReader(IProfilerDatabaseConnection connection)
        : base(connection)
    {
    }

    /// <summary>
    /// Tries to open a readable stream for the module with the specified ID.
    /// </summary>
    /// <param name="moduleId">The identifier of the module to open.</param>
    /// <returns>A readable <see cref="Stream"/>, if the method succeeds otherwise, <see langword="null"/> if the module was not found.</returns>
    /// <exception cref="DataAccessException">A data access error occurred.</exception>
    /// <exception cref="DataException">An error occurred while reading data from the profiler database.</exception>
    public Stream TryOpenModuleStream(long moduleId)
    {
        // Null both when no module row exists and when the row has no stored file.
        long? fileBlobId = Connection.ExecuteScalar<long?>(
            """
            select FileBlobId
            from Modules
            where Id = @ModuleId
            """,
            new { ModuleId = moduleId });

        // The returned stream is owned by the caller and must be disposed.
        return fileBlobId != null ? BlobHelper.OpenBlob(Connection, fileBlobId.Value, true) : null;
    }
}
