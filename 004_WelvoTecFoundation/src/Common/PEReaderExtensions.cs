using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;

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
}
