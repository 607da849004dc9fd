/*
 * Owns a native ISymUnmanagedReader5 built over a stream, uses it to match identities and look up
 * methods, and releases it on Dispose. Instances come only from Create, which gives the native
 * reader a metadata provider that declines every query. After disposal, Matches and GetMethod
 * throw ObjectDisposedException. The stream is closed along with the native reader unless
 * leaveOpen was set.
 */
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Microsoft.DiaSymReader;

namespace WelvoTec.Foundation.Symbols.Windows;

/// <summary>
/// Windows PDB symbol reader, on the native reader that Microsoft.DiaSymReader loads (Windows
/// only).
/// </summary>
[SupportedOSPlatform("windows")]
internal class WindowsSymbolReader : SymbolReader, IWindowsSymbolReader
{
    private readonly Stream stream;
    private readonly bool leaveOpen;
    /// <summary>
    /// Set by Dispose; it guards the public calls and makes a second Dispose do nothing.
    /// </summary>
    private bool disposed;

    private WindowsSymbolReader(ISymUnmanagedReader5 unmanagedReader, Stream stream, bool leaveOpen)
    {
        UnmanagedReader = unmanagedReader;
        this.stream = stream;
        this.leaveOpen = leaveOpen;
    }

    public static WindowsSymbolReader Create(Stream stream, bool leaveOpen)
    {
        ArgumentNullException.ThrowIfNull(stream);

        // The symbols are read without the module's metadata, which sequence points don't need.
        var unmanagedReader = SymUnmanagedReaderFactory.CreateReader<ISymUnmanagedReader5>(stream, new NoMetadataProvider());
        return new WindowsSymbolReader(unmanagedReader, stream, leaveOpen);
    }

    public ISymUnmanagedReader5 UnmanagedReader { get; }

    public override SymbolFormat SymbolFormat => SymbolFormat.WindowsPdb;

    public override bool Matches(ISymbolIdentity identity)
    {
        ObjectDisposedException.ThrowIf(disposed, this);
        ArgumentNullException.ThrowIfNull(identity);

        // A failing HRESULT throws, while a mismatch is a successful call that sets result to
        // false.
        Marshal.ThrowExceptionForHR(UnmanagedReader.MatchesModule(identity.Guid, identity.Stamp, identity.Age, out bool result));
        return result;
    }

    public override ISymbolMethod? GetMethod(int methodDefinitionToken)
    {
        ObjectDisposedException.ThrowIf(disposed, this);

        // A method without symbols gives a failing result and no method.
        if (UnmanagedReader.GetMethod(methodDefinitionToken, out var method) != 0 || method is null)
            return null;

        // Each call builds a new wrapper, so two lookups of one token give two distinct objects.
        return new WindowsSymbolMethod(this, method);
    }

    protected override void Dispose(bool disposing)
    {
        // Because of this check, Destroy and the stream disposal run at most once.
        if (disposed)
            return;

        // With disposing false nothing is released; only the flag is set.
        if (disposing)
        {
            ((ISymUnmanagedDispose)UnmanagedReader).Destroy();
            if (!leaveOpen)
                stream.Dispose();
        }

        disposed = true;
        base.Dispose(disposing);
    }

    /// <summary>
    /// Answers no metadata question, so the native reader works from the symbol file alone.
    /// </summary>
    private unsafe class NoMetadataProvider : ISymReaderMetadataProvider
    {
        /// <summary>
        /// Each member returns false with empty out values, so the native reader gets no metadata
        /// from this provider.
        /// </summary>
        public bool TryGetStandaloneSignature(int standaloneSignatureToken, out byte* signature, out int length)
        {
            signature = null;
            length = 0;
            return false;
        }

        public bool TryGetTypeDefinitionInfo(int typeDefinitionToken, out string namespaceName, out string typeName, out System.Reflection.TypeAttributes attributes)
        {
            namespaceName = typeName = null!;
            attributes = default;
            return false;
        }

        public bool TryGetTypeReferenceInfo(int typeReferenceToken, out string namespaceName, out string typeName)
        {
            namespaceName = typeName = null!;
            return false;
        }
    }
}
