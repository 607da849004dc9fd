/*
 * Registers profiled methods: each method definition, identified by the metadata id MetadataWriter
 * gave its module and token, gets one sequential method id, and a queued write inserts the Methods
 * row and adds a ProfiledMethod to the database object model. The first method seen for a module
 * also makes that same queued write, before the insert, copy the module file and then its matching
 * symbol store file into blobs. The method token's metadata must already be registered, as the
 * lookup throws otherwise. Errors while reading, matching or storing those files are logged as
 * warnings and the method insert still runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.PortableExecutable;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Hosting;

internal class MethodWriter
{
    private readonly AsyncDataWriter dataWriter;
    private readonly IProfilerDatabase database;
    private readonly MetadataWriter metadataWriter;
    private readonly ISymbolReaderFactory symbolReaderFactory;
    /// <summary>
    /// Keyed by metadata id, which already encodes module and token, so the same definition
    /// requested twice yields one method id.
    /// </summary>
    private readonly Dictionary<long, long> methodIdsByMetadataId = new();
    /// <summary>
    /// HashSet.Add returns true only the first time for a module, which selects the single write
    /// that imports its files.
    /// </summary>
    private readonly HashSet<long> moduleIdsWithMethods = new();

    private readonly ILogger<MethodWriter> logger;
    private long nextMethodId = 1;

    public MethodWriter(AsyncDataWriter dataWriter, IProfilerDatabase database, MetadataWriter metadataWriter, ISymbolReaderFactory symbolReaderFactory, ILogger<MethodWriter> logger)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.database = database ?? throw new ArgumentNullException(nameof(database));
        this.metadataWriter = metadataWriter ?? throw new ArgumentNullException(nameof(metadataWriter));
        this.symbolReaderFactory = symbolReaderFactory ?? throw new ArgumentNullException(nameof(symbolReaderFactory));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<long> AddMethodAsync(AddMethodRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);

        var declaringTypeId = request.DeclaringTypeId;
        var moduleId = request.ModuleId;
        var methodDefinitionToken = request.MethodDefinitionToken;

        // Throws KeyNotFoundException when this module and token were never given to the metadata
        // writer.
        var methodDefinitionMetadataId = metadataWriter.GetMetadataId(moduleId, methodDefinitionToken);

        if (methodIdsByMetadataId.TryGetValue(methodDefinitionMetadataId, out var methodId))
        {
            return methodId;
        }

        methodId = nextMethodId++;
        methodIdsByMetadataId.Add(methodDefinitionMetadataId, methodId);

        // Decided synchronously here rather than inside the delegate, so exactly one queued
        // operation per module carries the import.
        var isFirstMethod = moduleIdsWithMethods.Add(moduleId);

        await dataWriter.EnqueueAsync(connection =>
        {
            if (isFirstMethod)
            {
                ImportModuleFiles(connection, moduleId);
            }

            connection.ExecuteNonQuery(@"
                    insert into Methods
                    (Id, DeclaringTypeId, MethodDefinitionMetadataId)
                    values (@Id, @DeclaringTypeId, @MethodDefinitionMetadataId)",
                new
                {
                    Id = methodId,
                    DeclaringTypeId = declaringTypeId,
                    MethodDefinitionMetadataId = methodDefinitionMetadataId,
                });

            var profiledMethod = new ProfiledMethod(methodId, declaringTypeId, moduleId, methodDefinitionToken);

            // The object model gains the method only when the queued operation runs, after its row
            // has been inserted.
            database.Objects.Methods.Add(profiledMethod);
        }, CancellationToken.None).ConfigureAwait(false);

        return methodId;
    }

    private void ImportModuleFiles(IProfilerDatabaseConnection connection, long moduleId)
    {
        // First throws InvalidOperationException when no module row exists; this query is outside
        // the try below, so that exception leaves the write operation.
        var module = connection.ExecuteQuery<ModuleRow>("select * from Modules where Id = @Id", new
        {
            Id = moduleId,
        }).First();

        // Without a path, a version id or the file on disk nothing is imported, and symbol import
        // is skipped as well.
        if (module.FileName is null || module.ModuleVersionId is null || !File.Exists(module.FileName))
        {
            return;
        }

        ISymbolIdentity? symbolIdentity = null;

        try
        {
            long blobId;

            using (var file = File.OpenRead(module.FileName))
            {
                // LeaveOpen keeps the FileStream usable after the PE reader is disposed, so the
                // same stream can be rewound and copied.
                using (var peReader = new PEReader(file, PEStreamOptions.LeaveOpen))
                {
                    // A file whose module version id differs from the recorded one is another
                    // build, so neither it nor its symbols are stored.
                    if (peReader.GetModuleVersionId() != module.ModuleVersionId)
                    {
                        logger.LogWarning("Module file '{ModulePath}' was not imported because of module version id mismatch.", module.FileName);

                        return;
                    }

                    // Captured before the blob is created, so symbol import below still runs even
                    // if storing the module file fails.
                    symbolIdentity = peReader.GetSymbolIdentity();
                }

                // The PE reader moved the stream, so it is rewound to copy the whole file.
                file.Position = 0;

                blobId = BlobHelper.CreateBlob(connection, file);
            }

            connection.ExecuteNonQuery("update Modules set FileBlobId = @FileBlobId where Id = @Id", new
            {
                Id = moduleId,
                FileBlobId = blobId,
            });
        }
        catch (Exception ex)
        {
            this.logger.LogWarning(ex, "Failed to import module file '{ModulePath}'.", module.FileName);
        }

        // Runs outside the try, so a failed module blob does not block a symbol file whose
        // identity was already read.
        if (module.SymbolStoreId is not null && symbolIdentity is not null)
        {
            ImportSymbolStoreFile(connection, module.SymbolStoreId.Value, symbolIdentity);
        }
    }

    /// <summary>
    /// Stores the symbol store's file as a blob only when it exists and the symbol reader confirms
    /// it matches the module's identity; a mismatch or error leaves the row without a blob.
    /// </summary>
    private void ImportSymbolStoreFile(IProfilerDatabaseConnection connection, long symbolStoreId, ISymbolIdentity symbolIdentity)
    {
        var symbolStore = connection.ExecuteQuery<SymbolStoreRow>("select * from SymbolStores where Id = @Id", new
        {
            Id = symbolStoreId,
        }).First();

        if (symbolStore.FileName is null || !File.Exists(symbolStore.FileName))
        {
            return;
        }

        try
        {
            long blobId;

            using (var file = File.OpenRead(symbolStore.FileName))
            {
                // LeaveOpen serves the same purpose as for the PE reader: the stream is reused for
                // the blob copy.
                using (var symbolReader = symbolReaderFactory.CreateReader(file, SymbolStreamOptions.LeaveOpen))
                {
                    if (!symbolReader.Matches(symbolIdentity))
                    {
                        logger.LogWarning("Symbol file '{SymbolPath}' was not imported because it doesn't match module.", symbolStore.FileName);

                        return;
                    }
                }

                file.Position = 0;

                blobId = BlobHelper.CreateBlob(connection, file);
            }

            connection.ExecuteNonQuery("update SymbolStores set FileBlobId = @FileBlobId where Id = @Id", new
            {
                Id = symbolStoreId,
                FileBlobId = blobId,
            });
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "Failed to import symbol store file '{SymbolPath}'.", symbolStore.FileName);
        }
    }
}
