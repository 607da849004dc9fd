using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Data.Reading;

/// <summary>
/// Represents a type that can get symbol readers for a module.
/// </summary>
public class SymbolStoreProvider : ProfilingReader, ISymbolStoreProvider
{
    private readonly ISymbolReaderFactory symbolReaderFactory;

    /// <summary>
    /// Initializes a new <see cref="SymbolStoreProvider"/> instance.
    /// </summary>
    /// <param name="connection">A <see cref="IProfilerDatabaseConnection"/> for the profiler database.</param>
    /// <param name="symbolReaderFactory">The <see cref="ISymbolReaderFactory"/> instance used for creating symbol readers.</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="connection"/> is <see langword="null"/>.
    /// -or-
    /// <paramref name="symbolReaderFactory"/> is <see langword="null"/>.
    /// </exception>
    public SymbolStoreProvider(IProfilerDatabaseConnection connection, ISymbolReaderFactory symbolReaderFactory)
        : base(connection)
    {
        this.symbolReaderFactory = symbolReaderFactory ?? throw new ArgumentNullException(nameof(symbolReaderFactory));
    }

    /// <summary>
    /// Creates a symbol reader for the specified <paramref name="moduleId"/>.
    /// </summary>
    /// <param name="moduleId">The identifier of the module to create the symbol reader for.</param>
    /// <returns>An <see cref="ISymbolReader"/> for the specified <paramref name="moduleId"/> or <see langword="null"/> if the module does not have an associated symbol store.</returns>
    /// <exception cref="DataException">A bad SQL statement was executed or there was a problem reading from the database.</exception>
    /// <exception cref="UnauthorizedAccessException">Caller does not have the required permissions to read the symbol store blob.</exception>
    public ISymbolReader TryCreateSymbolReader(long moduleId)
    {
        // Embedded portable symbols live inside the module file itself, so the module blob is read
        // instead of a separate store blob.
        long? symbolFileBlobId = Connection.ExecuteScalar<long?>(
            """
            select
                case s.Format
                    when @PortableEmbedded then m.FileBlobId
                    else s.FileBlobId
                end
            from Modules m
            left join SymbolStores s on s.Id = m.SymbolStoreId
            where m.Id = @ModuleId
            """,
            new
            {
                ModuleId = moduleId,
                PortableEmbedded = SymbolFormat.PortableEmbedded
            });

        // Null when the module is missing, has no symbol store, or the chosen blob ID is null.
        if (!symbolFileBlobId.HasValue)
        {
            return null;
        }

        Stream stream = BlobHelper.OpenBlob(Connection, symbolFileBlobId.Value, true);
        try
        {
            // On success the reader owns the stream and disposes it with the reader.
            return symbolReaderFactory.CreateReader(stream, SymbolStreamOptions.Default);
        }
        catch
        {
            // Only disposed on failure, so a half-created reader does not leak the open blob.
            stream.Dispose();
            throw;
        }
    }
}
