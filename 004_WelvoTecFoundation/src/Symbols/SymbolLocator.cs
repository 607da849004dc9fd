/*
 * Finds a module's symbols by reading the module's PE debug directory once and then probing
 * candidate files. An embedded portable PDB ends the search at once and returns the module's own
 * path. Otherwise the module's symbol identity and its CodeView path choose the candidates. Each
 * existing candidate is opened through the reader factory and kept only if it matches that
 * identity. A failure while checking one candidate is logged, and the next candidate is tried.
 */
using System.Collections.ObjectModel;
using System.Reflection.PortableExecutable;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Finds the symbols of a module: symbols embedded in the module itself, else a symbol file that
/// matches the module's identity, tried at the path the module names, beside the module, then in
/// each search directory in order.
/// </summary>
internal class SymbolLocator : ISymbolLocator
{
    public SymbolLocator(ISymbolReaderFactory symbolReaderFactory, IEnumerable<string> searchDirectories, ILogger<SymbolLocator> logger)
    {
        ArgumentNullException.ThrowIfNull(searchDirectories);

        SymbolReaderFactory = symbolReaderFactory ?? throw new ArgumentNullException(nameof(symbolReaderFactory));
        // Duplicate directories are dropped so that no candidate path is probed twice, and the
        // order of first appearance is kept.
        SearchDirectories = searchDirectories.Distinct().ToReadOnlyCollection();
        Logger = logger ?? throw new ArgumentNullException(nameof(logger));
    }

    public ISymbolReaderFactory SymbolReaderFactory { get; }
    public ReadOnlyCollection<string> SearchDirectories { get; }
    public ILogger<SymbolLocator> Logger { get; }

    public ISymbolLocation? LocateSymbols(string modulePath)
    {
        ArgumentNullException.ThrowIfNull(modulePath);

        // A missing module gives null, the same answer as a module whose symbols are not found.
        if (!File.Exists(modulePath))
            return null;

        ISymbolIdentity? identity;
        string symbolPath;

        // The PE reader and its stream are closed before probing starts; only identity and
        // symbolPath leave this block.
        using (var stream = File.OpenRead(modulePath))
        using (var peReader = new PEReader(stream))
        {
            var entries = peReader.ReadDebugDirectory();
            if (entries.Any(e => e.Type == DebugDirectoryEntryType.EmbeddedPortablePdb))
                return new SymbolLocation(modulePath, SymbolFormat.PortableEmbedded);

            // Without an identity there is nothing to match a symbol file against.
            identity = peReader.GetSymbolIdentity();
            if (identity is null)
                return null;

            symbolPath = peReader.ReadCodeViewDebugDirectoryData(entries.First(e => e.Type == DebugDirectoryEntryType.CodeView)).Path;
        }

        // Candidates are produced lazily, so the first match returns before the later paths are
        // built.
        foreach (var candidate in GetCandidates(modulePath, symbolPath))
        {
            if (!File.Exists(candidate))
                continue;

            try
            {
                using var stream = File.OpenRead(candidate);
                using var reader = SymbolReaderFactory.CreateReader(stream);
                // A file with the right name but from a different build fails this check and is
                // skipped.
                if (reader.Matches(identity))
                    return new SymbolLocation(candidate, reader.SymbolFormat);
            }
            catch (Exception ex)
            {
                // An unreadable file, or one whose format CreateReader does not know, is logged
                // and skipped rather than ending the search.
                Logger.LogWarning(ex, "Failed to check symbol file '{SymbolPath}'.", candidate);
            }
        }

        return null;
    }

    private IEnumerable<string> GetCandidates(string modulePath, string symbolPath)
    {
        // The path in the module may be written with either separator, so the file name is cut
        // at both.
        var fileName = symbolPath[(symbolPath.LastIndexOfAny(['\\', '/']) + 1)..];
        // For example, C:\build\obj\App.pdb gives App.pdb. A path that ends in a separator gives
        // an empty name, and then no candidate is produced at all, not even one beside the module.
        if (fileName.Length == 0)
            yield break;

        // A path that is not fully qualified is never tried as written; only its file name is used
        // below.
        if (Path.IsPathFullyQualified(symbolPath))
            yield return symbolPath;

        // A root module path has no directory, so the empty string leaves the candidate relative
        // to the current directory.
        yield return Path.Combine(Path.GetDirectoryName(Path.GetFullPath(modulePath)) ?? "", fileName);

        foreach (var searchDirectory in SearchDirectories)
            yield return Path.Combine(searchDirectory, fileName);
    }
}
