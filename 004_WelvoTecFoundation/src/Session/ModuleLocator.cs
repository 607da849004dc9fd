/*
 * Finds a module file whose PE module version id matches a given Guid. It tries the original path
 * first, then the same file name under each search directory in order. IsCorrectFile opens the
 * file with PEReader, reads its module version id and compares it with the Guid. Bad paths and
 * unreadable files are logged as warnings instead of being thrown. Null means no candidate
 * matched.
 */
using System.Collections.ObjectModel;
using System.Reflection.PortableExecutable;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Session;
internal class ModuleLocator : IModuleLocator
{
    public ModuleLocator(IEnumerable<string> searchDirectories, ILogger<ModuleLocator> logger)
    {
        ArgumentNullException.ThrowIfNull(searchDirectories);

        // Distinct drops repeated entries but keeps first-seen order, and that order is the search
        // order.
        SearchDirectories = searchDirectories.Distinct().ToReadOnlyCollection();
        Logger = logger ?? throw new ArgumentNullException(nameof(logger));

    }
    public ReadOnlyCollection<string> SearchDirectories { get; }
    public ILogger<ModuleLocator> Logger { get; }
    public string? LocateModule(string originalModulePath, Guid moduleVersionId)
    {
        ArgumentNullException.ThrowIfNull(originalModulePath);

        // If the module still sits at its original location with the right build, the search
        // directories are never consulted.
        if (IsCorrectFile(originalModulePath, moduleVersionId))
            return originalModulePath;

        string moduleFileName;
        try
        {
            // Only the name is kept, e.g. "C:\build\App.dll" becomes "App.dll", which is then
            // tried under each search directory; a failure here ends the whole search with null.
            moduleFileName = Path.GetFileName(originalModulePath);
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Invalid module path '{ModulePath}'.", originalModulePath);
            return null;
        }

        foreach (var searchDirectory in SearchDirectories)
        {
            string path;
            try
            {
                path = Path.Combine(searchDirectory, moduleFileName);
            }
            catch (Exception ex)
            {
                // A directory that cannot be combined with the name is skipped, and the remaining
                // directories are still tried.
                Logger.LogWarning(ex, "Cannot create module search path for search directory '{SearchDirectory}' and filename '{ModuleFileName}'.", searchDirectory, moduleFileName);
                continue;
            }

            if (IsCorrectFile(path, moduleVersionId))
                return path;
        }

        return null;
    }

    private bool IsCorrectFile(string modulePath, Guid moduleVersionId)
    {
        // Checking existence first means directories that simply lack the file produce no warning.
        if (!File.Exists(modulePath))
            return false;

        try
        {
            using var stream = File.OpenRead(modulePath);
            using var reader = new PEReader(stream);

            var peModuleVersionId = reader.GetModuleVersionId();
            // A file with the same name but a different id is another build and is rejected.
            if (moduleVersionId == peModuleVersionId)
                return true;
        }
        catch (Exception ex)
        {
            // Read failures and non-PE files count as a mismatch, so the caller moves on to the
            // next candidate.
            Logger.LogWarning(ex, "Failed to check module version id of module '{ModulePath}'.", modulePath);
        }
        return false;
    }
}
