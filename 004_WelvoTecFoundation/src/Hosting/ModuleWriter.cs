/*
 * Registers modules reported by a profiled process, giving each distinct module a sequential id
 * and queuing its database rows. AddModuleAsync resolves the module's real path through the module
 * locator, deduplicates by a key built from the request fields, and looks up symbols. It then
 * enqueues one action on the AsyncDataWriter that inserts the symbol store, the module row and its
 * metadata, links the assembly definition, and registers the in-memory ProfiledModule. The id map
 * and counter are updated before the queued write runs.
 */
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Hosting.Rpc;
using WelvoTec.Foundation.Protobuf;
using WelvoTec.Foundation.Session;
using WelvoTec.Foundation.Symbols;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.Foundation.Hosting;

internal class ModuleWriter
{
    /// <summary>
    /// Maps each distinct module key to the info handed out for it, so a repeated request with an
    /// equal key gets the same id and no second write.
    /// </summary>
    private readonly Dictionary<ModuleKey, ModuleInfo> modules = new();
    /// <summary>
    /// Next id to assign; it starts at 1 and grows by one per new key, so the first module gets 1
    /// and the second gets 2.
    /// </summary>
    private long nextModuleId = 1;
    private readonly AsyncDataWriter dataWriter;
    private readonly IProfilerDatabase database;
    private readonly IModuleLocator moduleLocator;
    private readonly ISymbolLocator symbolLocator;
    private readonly MetadataWriter metadataWriter;
    private readonly ILogger<ModuleWriter> logger;

    public ModuleWriter(
        AsyncDataWriter dataWriter,
        IProfilerDatabase database,
        IModuleLocator moduleLocator,
        ISymbolLocator symbolLocator,
        MetadataWriter metadataWriter,
        ILogger<ModuleWriter> logger)
    {
        this.dataWriter = dataWriter ?? throw new ArgumentNullException(nameof(dataWriter));
        this.database = database ?? throw new ArgumentNullException(nameof(database));
        this.moduleLocator = moduleLocator ?? throw new ArgumentNullException(nameof(moduleLocator));
        this.symbolLocator = symbolLocator ?? throw new ArgumentNullException(nameof(symbolLocator));
        this.metadataWriter = metadataWriter ?? throw new ArgumentNullException(nameof(metadataWriter));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public async Task<ModuleInfo> AddModuleAsync(AddModuleRequest request, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(request);
        var moduleVersionId = request.ModuleVersionId.ToGuid();
        // A file name or a version id is required, since at least one of them must identify the
        // module.
        if (string.IsNullOrEmpty(request.FileName) && moduleVersionId is null)
        {
            throw new ArgumentException("Module has no module version id and no filename.", nameof(request));
        }

        // On failure modulePath is just the request's file name, which may be empty, and symbols
        // are not looked up for it.
        var success = TryGetActualModulePath(request.FileName, moduleVersionId, out var modulePath);
        // Any difference in one of these fields makes a separate module; an assembly definition
        // token of 0 is stored as null, which means no assembly definition link is set.
        var moduleKey = new ModuleKey(
            modulePath,
            moduleVersionId,
            request.Name,
            request.PortableExecutableKinds,
            request.ImageFileMachine,
            request.BuiltForRuntimeVersion,
            request.AssemblyDefinitionToken == 0 ? null : request.AssemblyDefinitionToken);
        if (modules.TryGetValue(moduleKey, out var moduleInfo))
        {
            return moduleInfo;
        }

        // Symbols are searched only when the real path was found; otherwise HasSymbols is false
        // and the module row gets no symbol store.
        var symbolLocation = success && modulePath != null ? GetSymbolStore(modulePath) : null;
        // The key is recorded before the queued write runs, so a later request with the same key
        // returns this info even if its rows are not written yet.
        moduleInfo = new ModuleInfo(nextModuleId++, HasSymbols: symbolLocation != null);
        modules.Add(moduleKey, moduleInfo);
        var module = new ProfiledModule(moduleInfo.ModuleId, moduleKey.AssemblyDefinitionToken);
        var metadataWriteOperation = metadataWriter.CreateMetadataWriteOperation(moduleInfo.ModuleId, request.Metadata, module);
        await dataWriter.EnqueueAsync(connection =>
        {
            // The symbol store row goes first because its LastInsertRowId becomes the module's
            // SymbolStoreId.
            var symbolStoreId = symbolLocation is null ? null : (long?)InsertSymbolStore(connection, symbolLocation);
            InsertModule(connection, moduleKey, moduleInfo, symbolStoreId);
            metadataWriteOperation(connection);

            // Runs after the metadata write because its subquery looks up the Metadata row for
            // this module id and token; with no such row the column is set to null.
            if (moduleKey.AssemblyDefinitionToken.HasValue)
            {
                SetAssemblyDefinitionMetadataId(connection, moduleInfo.ModuleId, moduleKey.AssemblyDefinitionToken.Value);
            }

            // The ProfiledModule joins the in-memory objects inside the queued action, after its
            // rows are written on the same connection.
            database.Objects.Modules.Add(module);
        }, CancellationToken.None).ConfigureAwait(false);

        return moduleInfo;
    }

    /// <summary>
    /// Only when both the file name and the version id are present is a path located; a located
    /// path returns true, and every other case returns false with the given file name.
    /// </summary>
    private bool TryGetActualModulePath(string fileName, Guid? moduleVersionId, [NotNullWhen(returnValue: true)] out string? modulePath)
    {
        if (!string.IsNullOrEmpty(fileName) && moduleVersionId is not null)
        {
            var actualPath = moduleLocator.LocateModule(fileName, moduleVersionId.Value);
            if (actualPath != null)
            {
                modulePath = actualPath;
                return true;
            }

            logger.LogInformation("Could not locate actual path for module '{ModulePath}'.", fileName);
        }

        modulePath = fileName;
        return false;
    }

    /// <summary>
    /// An exception from the locator is logged as a warning and treated like missing symbols, so
    /// the module is still recorded without a symbol store.
    /// </summary>
    private ISymbolLocation? GetSymbolStore(string modulePath)
    {
        ISymbolLocation? symbolLocation;
        try
        {
            symbolLocation = symbolLocator.LocateSymbols(modulePath);
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "An exception was thrown while trying to locate symbols for module '{ModulePath}'.", modulePath);
            return null;
        }

        if (symbolLocation == null)
        {
            logger.LogInformation("No symbols found for module '{ModulePath}'.", modulePath);
        }

        return symbolLocation;
    }

    private static long InsertSymbolStore(IProfilerDatabaseConnection connection, ISymbolLocation symbolLocation)
    {
        connection.ExecuteNonQuery(@"
                insert into SymbolStores
                (Format, FileName)
                values (@Format, @FileName)", new
        {
            symbolLocation.Format,
            FileName = symbolLocation.FilePath
        });
        return connection.LastInsertRowId;
    }

    /// <summary>
    /// The assembly definition column is left out here and filled in later by
    /// SetAssemblyDefinitionMetadataId.
    /// </summary>
    private static void InsertModule(IProfilerDatabaseConnection connection, ModuleKey moduleKey, ModuleInfo moduleInfo, long? symbolStoreId)
    {
        connection.ExecuteNonQuery(@"
                insert into Modules
                (Id, FileName, ModuleVersionId, Name, PortableExecutableKinds, ImageFileMachine, BuiltForRuntimeVersion, SymbolStoreId)
                values (@Id, @FileName, @ModuleVersionId, @Name, @PortableExecutableKinds, @ImageFileMachine, @BuiltForRuntimeVersion, @SymbolStoreId)", new
        {
            Id = moduleInfo.ModuleId,
            moduleKey.FileName,
            moduleKey.ModuleVersionId,
            moduleKey.Name,
            moduleKey.PortableExecutableKinds,
            moduleKey.ImageFileMachine,
            moduleKey.BuiltForRuntimeVersion,
            SymbolStoreId = symbolStoreId
        });
    }

    private static void SetAssemblyDefinitionMetadataId(IProfilerDatabaseConnection connection, long moduleId, int assemblyDefinitionToken)
    {
        connection.ExecuteNonQuery(@"
                update Modules
                set AssemblyDefinitionMetadataId =
                    (select Id from Metadata where ModuleId = @ModuleId and Token = @Token)
                where Id = @ModuleId", new
        {
            ModuleId = moduleId,
            Token = assemblyDefinitionToken
        });
    }

    /// <summary>
    /// Record equality compares all seven fields, which is what lets it serve as the key of
    /// modules.
    /// </summary>
    private record ModuleKey(
        string FileName,
        Guid? ModuleVersionId,
        string? Name,
        int? PortableExecutableKinds,
        int? ImageFileMachine,
        string? BuiltForRuntimeVersion,
        int? AssemblyDefinitionToken);

    /// <summary>
    /// Returned to callers: the assigned id and whether a symbol location was found when the module
    /// was first added.
    /// </summary>
    public record ModuleInfo(long ModuleId, bool HasSymbols);
}
