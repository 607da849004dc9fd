using System.Collections.Immutable;
using System.IO.Compression;
using System.Reflection.Metadata;

namespace WelvoTec.Foundation.Symbols.Portable;

/// <summary>
/// One source document of a portable PDB.
/// </summary>
internal class PortableSymbolDocument : ISymbolDocument
{
    private static readonly Guid embeddedSourceKind = new("0E8A571B-6926-466E-B4AD-8AB04611F5FE");

    public PortableSymbolDocument(IPortableSymbolReader symbolReader, DocumentHandle documentHandle)
    {
        SymbolReader = symbolReader ?? throw new ArgumentNullException(nameof(symbolReader));
        DocumentHandle = documentHandle;

        var metadataReader = symbolReader.MetadataReader;
        var document = metadataReader.GetDocument(documentHandle);
        Name = metadataReader.GetString(document.Name);
        Language = metadataReader.GetGuid(document.Language);
        HashAlgorithm = metadataReader.GetGuid(document.HashAlgorithm);
        Hash = document.Hash.IsNil ? null : metadataReader.GetBlobContent(document.Hash);
    }

    public IPortableSymbolReader SymbolReader { get; }
    public DocumentHandle DocumentHandle { get; }
    public string Name { get; }
    public Guid Language { get; }
    public Guid HashAlgorithm { get; }
    public ImmutableArray<byte>? Hash { get; }

    /// <summary>
    /// Methods with a sequence point in this document. A method's Document is nil when its points
    /// span several documents, and then its points are searched.
    /// </summary>
    public IEnumerable<ISymbolMethod> GetMethods()
    {
        var metadataReader = SymbolReader.MetadataReader;

        foreach (var handle in metadataReader.MethodDebugInformation)
        {
            var methodInfo = metadataReader.GetMethodDebugInformation(handle);

            if (methodInfo.Document == DocumentHandle ||
                (methodInfo.Document.IsNil && methodInfo.GetSequencePoints().Any(p => p.Document == DocumentHandle)))
            {
                yield return new PortableSymbolMethod(SymbolReader, handle);
            }
        }
    }

    /// <summary>
    /// The embedded source blob starts with an int: 0 for uncompressed bytes, else the size of the
    /// deflated bytes that follow.
    /// </summary>
    public byte[]? GetEmbeddedSource()
    {
        var metadataReader = SymbolReader.MetadataReader;

        foreach (var handle in metadataReader.GetCustomDebugInformation(DocumentHandle))
        {
            var information = metadataReader.GetCustomDebugInformation(handle);
            if (metadataReader.GetGuid(information.Kind) != embeddedSourceKind)
                continue;

            var blob = metadataReader.GetBlobReader(information.Value);
            int size = blob.ReadInt32();
            var content = blob.ReadBytes(blob.RemainingBytes);
            if (size == 0)
                return content;

            var source = new byte[size];
            using var deflate = new DeflateStream(new MemoryStream(content), CompressionMode.Decompress);
            deflate.ReadExactly(source);
            return source;
        }

        return null;
    }
}
