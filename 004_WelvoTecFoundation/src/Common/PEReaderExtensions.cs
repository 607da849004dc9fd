using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Common;

static class PEReaderExtensions
{
    /// <summary>
    /// Reads the module version id (MVID) from the metadata. This throws if the image has no CLR
    /// metadata.
    /// </summary>
    public static Guid GetModuleVersionId(this PEReader peReader)
    {
        ArgumentNullException.ThrowIfNull(peReader);

        var metadataReader = peReader.GetMetadataReader();
        return metadataReader.GetGuid(metadataReader.GetModuleDefinition().Mvid);
    }

    /// <summary>
    /// Reads the identity of the module's symbol file from its first CodeView debug directory
    /// entry; null when the module names no symbol file.
    /// </summary>
    public static ISymbolIdentity? GetSymbolIdentity(this PEReader peReader)
    {
        ArgumentNullException.ThrowIfNull(peReader);

        var entry = peReader.ReadDebugDirectory().FirstOrDefault(e => e.Type == DebugDirectoryEntryType.CodeView);
        if (entry.Type != DebugDirectoryEntryType.CodeView)
            return null;

        var data = peReader.ReadCodeViewDebugDirectoryData(entry);
        return new SymbolIdentity(data.Guid, entry.Stamp, data.Age);
    }
}
