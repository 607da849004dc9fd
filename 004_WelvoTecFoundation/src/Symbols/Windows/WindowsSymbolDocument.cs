/*
 * Wraps one native document, reading its name, language, checksum algorithm and checksum once at
 * construction, so later reads need no native calls. Its methods come from the owning reader's
 * unmanaged reader, and each one is wrapped with the same symbol reader.
 */
using System.Collections.Immutable;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.DiaSymReader;

namespace WelvoTec.Foundation.Symbols.Windows;

/// <summary>
/// One source document of a Windows PDB.
/// </summary>
[SupportedOSPlatform("windows")]
internal class WindowsSymbolDocument : ISymbolDocument
{
    public WindowsSymbolDocument(IWindowsSymbolReader symbolReader, ISymUnmanagedDocument unmanagedDocument)
    {
        SymbolReader = symbolReader ?? throw new ArgumentNullException(nameof(symbolReader));
        UnmanagedDocument = unmanagedDocument ?? throw new ArgumentNullException(nameof(unmanagedDocument));

        Name = unmanagedDocument.GetName();
        Guid language = default, hashAlgorithm = default;
        // A failing HRESULT throws, so no document is built if its language or algorithm cannot be
        // read.
        Marshal.ThrowExceptionForHR(unmanagedDocument.GetLanguage(ref language));
        Marshal.ThrowExceptionForHR(unmanagedDocument.GetChecksumAlgorithmId(ref hashAlgorithm));
        Language = language;
        HashAlgorithm = hashAlgorithm;
        var checksum = unmanagedDocument.GetChecksum();
        // An empty checksum becomes null, as a nil hash does in the portable document.
        Hash = checksum.Length == 0 ? null : ImmutableArray.Create(checksum);
    }

    public IWindowsSymbolReader SymbolReader { get; }
    public ISymUnmanagedDocument UnmanagedDocument { get; }
    public string Name { get; }
    public Guid Language { get; }
    public Guid HashAlgorithm { get; }
    public ImmutableArray<byte>? Hash { get; }

    public IEnumerable<ISymbolMethod> GetMethods()
    {
        return SymbolReader.UnmanagedReader.GetMethodsInDocument(UnmanagedDocument)
            .Select(method => new WindowsSymbolMethod(SymbolReader, method));
    }

    public byte[]? GetEmbeddedSource()
    {
        var source = UnmanagedDocument.GetEmbeddedSource();
        // A null backing array means the document has no embedded source; an empty segment that is
        // not null still gives an empty array.
        return source.Array is null ? null : source.ToArray();
    }
}
