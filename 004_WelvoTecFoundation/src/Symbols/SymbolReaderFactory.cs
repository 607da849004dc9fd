/*
 * Peeks at the first bytes of a stream and opens the matching reader: a portable PDB, a PE module
 * with an embedded portable PDB, or a Windows PDB. The stream position is reset after the peek, so
 * each reader starts where the caller left the stream. The portable readers get a dispose action
 * that releases their provider, and also the PE reader for embedded symbols. Without LeaveOpen,
 * the stream belongs to the returned reader.
 */
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text;
using WelvoTec.Foundation.Symbols.Portable;
using WelvoTec.Foundation.Symbols.Windows;

namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Opens a symbol reader on a portable PDB, on a module with an embedded portable PDB, or (on
/// Windows) on a Windows PDB; the format is told by the first bytes of the stream.
/// </summary>
public class SymbolReaderFactory : ISymbolReaderFactory
{
    private static readonly byte[] portablePdbSignature = "BSJB"u8.ToArray();
    private static readonly byte[] peSignature = "MZ"u8.ToArray();
    /// <summary>
    /// This is the longest signature, so one header read covers all three checks.
    /// </summary>
    private static readonly byte[] windowsPdbSignature = Encoding.ASCII.GetBytes("Microsoft C/C++ MSF 7.00\r\n\x1A" + "DS");

    public ISymbolReader CreateReader(Stream stream, SymbolStreamOptions options = SymbolStreamOptions.Default)
    {
        ArgumentNullException.ThrowIfNull(stream);

        bool leaveOpen = options.HasFlag(SymbolStreamOptions.LeaveOpen);

        // The stream must be seekable, because Position is read here and set back after the peek.
        var start = stream.Position;
        var header = new byte[windowsPdbSignature.Length];
        // A short stream is not an error here: the span is cut to the bytes actually read, so
        // fewer than two bytes match nothing and reach the final throw.
        int length = stream.ReadAtLeast(header, header.Length, throwOnEndOfStream: false);
        stream.Position = start;
        var signature = header.AsSpan(0, length);

        if (signature.StartsWith(portablePdbSignature))
        {
            // With LeaveOpen the caller keeps the stream; otherwise the provider closes it when it
            // is disposed.
            var provider = MetadataReaderProvider.FromPortablePdbStream(stream, leaveOpen ? MetadataStreamOptions.LeaveOpen : MetadataStreamOptions.Default);
            return CreatePortableReader(provider, SymbolFormat.PortablePdb, provider.Dispose);
        }

        if (signature.StartsWith(peSignature))
        {
            var peReader = new PEReader(stream, leaveOpen ? PEStreamOptions.LeaveOpen : PEStreamOptions.Default);
            try
            {
                // The entry is a struct, so when there is no match FirstOrDefault gives a default
                // entry; its Type is checked below instead of a null.
                var entry = peReader.ReadDebugDirectory().FirstOrDefault(e => e.Type == DebugDirectoryEntryType.EmbeddedPortablePdb);
                if (entry.Type != DebugDirectoryEntryType.EmbeddedPortablePdb)
                    throw new InvalidDataException("The module has no embedded portable symbols.");

                var provider = peReader.ReadEmbeddedPortablePdbDebugDirectoryData(entry);
                // The provider and the PE reader stay alive until the returned reader is disposed,
                // and they are released provider first.
                return CreatePortableReader(provider, SymbolFormat.PortableEmbedded, () =>
                {
                    provider.Dispose();
                    peReader.Dispose();
                });
            }
            catch
            {
                // Without LeaveOpen, this also closes the caller's stream.
                peReader.Dispose();
                throw;
            }
        }

        if (signature.StartsWith(windowsPdbSignature))
        {
            if (!OperatingSystem.IsWindows())
                throw new PlatformNotSupportedException("Windows symbol files can be read on Windows only.");

            // The Windows reader takes the leaveOpen flag itself and decides on Dispose whether to
            // close the stream.
            return WindowsSymbolReader.Create(stream, leaveOpen);
        }

        throw new InvalidDataException("The stream holds no known symbol format.");
    }

    private static PortableSymbolReader CreatePortableReader(MetadataReaderProvider provider, SymbolFormat format, Action disposeAction)
    {
        try
        {
            // If the metadata cannot be read or the reader cannot be built, no reader exists to
            // own the resources, so disposeAction releases them here.
            return new PortableSymbolReader(provider.GetMetadataReader(), format, disposeAction);
        }
        catch
        {
            disposeAction();
            throw;
        }
    }
}
