/*
 * Wraps a MetadataReader over Portable PDB debug metadata, either standalone or embedded. It
 * creates PortableSymbolMethod objects for method tokens and checks whether the PDB matches a
 * symbol identity. An optional callback lets the creator release whatever backs the reader. After
 * disposal, GetMethod and Matches throw ObjectDisposedException.
 */
using System.Reflection.Metadata;

namespace WelvoTec.Foundation.Symbols.Portable;

/// <summary>
/// Portable PDB symbol reader.
/// </summary>
internal class PortableSymbolReader : SymbolReader, IPortableSymbolReader
{
    private readonly Action? disposeAction;
    private bool disposed;

    public PortableSymbolReader(MetadataReader metadataReader, SymbolFormat symbolFormat, Action? disposeAction = null)
    {
        MetadataReader = metadataReader ?? throw new ArgumentNullException(nameof(metadataReader));
        // All reading goes through MetadataReader, so only the two portable formats are accepted.
        if (symbolFormat != SymbolFormat.PortablePdb && symbolFormat != SymbolFormat.PortableEmbedded)
            throw new ArgumentException("Invalid symbol format.", nameof(symbolFormat));
        this.SymbolFormat = symbolFormat;
        this.disposeAction = disposeAction;
    }

    public MetadataReader MetadataReader { get; }

    public override SymbolFormat SymbolFormat { get; }

    protected override void Dispose(bool disposing)
    {
        // Repeated Dispose calls do nothing, so the callback runs at most once.
        if (disposed)
            return;

        // When disposing is false the callback is skipped, yet the object is still marked
        // disposed.
        if (disposing)
        {
            disposeAction?.Invoke();
        }

        disposed = true;
        base.Dispose(disposing);
    }

    private void CheckDisposed()
    {
        ObjectDisposedException.ThrowIf(disposed, this);
    }

    public override ISymbolMethod GetMethod(int methodDefinitionToken)
    {
        CheckDisposed();
        return new PortableSymbolMethod(this, methodDefinitionToken);
    }

    public override bool Matches(ISymbolIdentity identity)
    {
        CheckDisposed();

        ArgumentNullException.ThrowIfNull(identity);

        // A reader over ordinary assembly metadata has no debug header, so it cannot be matched
        // against a PDB identity.
        if (MetadataReader.DebugMetadataHeader == null)
            throw new InvalidOperationException("Debug metadata header is null.");

        // The header Id is the 20-byte PDB id, a 16-byte Guid followed by a 4-byte stamp;
        // BlobContentId splits it into these two parts so both can be compared with the identity's
        // Guid and Stamp.
        var contentId = new BlobContentId(MetadataReader.DebugMetadataHeader.Id);
        var identityId = new BlobContentId(identity.Guid, identity.Stamp);

        return contentId.Equals(identityId);
    }
}
