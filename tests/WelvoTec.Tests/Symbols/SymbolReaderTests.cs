/*
 * Exercises the symbol-reading types against real build output. It uses the test assembly, which
 * carries embedded portable symbols, and the Foundation assembly, which has a standalone portable
 * PDB beside it. SymbolReaderFactory opens a stream and reports its format. Matches compares a
 * reader against the identity that GetSymbolIdentity reads from a module's PE file, and method and
 * document objects expose sequence points. SymbolLocator is checked for returning the module
 * itself when symbols are embedded, and for passing over a PDB whose identity does not fit its
 * module.
 */
using System.Reflection;
using System.Reflection.PortableExecutable;
using System.Runtime.CompilerServices;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Tests.Symbols;

public class SymbolReaderTests
{
    /// <summary>
    /// CallerLineNumber makes the compiler pass the source line of the call, so a test learns the
    /// line of its own statement.
    /// </summary>
    private static int Line([CallerLineNumber] int line = 0) => line;

    private static ISymbolIdentity ReadIdentity(string modulePath)
    {
        // Disposing the PEReader also releases the file stream it was given.
        using var peReader = new PEReader(File.OpenRead(modulePath));
        return peReader.GetSymbolIdentity()!;
    }

    [Fact]
    public void EmbeddedSymbols_GiveSequencePointsOfThisMethod()
    {
        // The sequence point of this very statement is the one looked up in the list of points
        // further down.
        int line = Line();
        // The running method's metadata token is the method definition token that GetMethod and
        // the document's methods are keyed by.
        var token = MethodBase.GetCurrentMethod()!.MetadataToken;

        // The test assembly embeds its portable symbols (DebugType embedded), so the module file
        // itself is the symbol store, as the database keeps it for embedded symbols.
        using var reader = new SymbolReaderFactory().CreateReader(File.OpenRead(typeof(SymbolReaderTests).Assembly.Location));
        Assert.Equal(SymbolFormat.PortableEmbedded, reader.SymbolFormat);
        Assert.True(reader.Matches(ReadIdentity(typeof(SymbolReaderTests).Assembly.Location)));

        // Hidden points carry no source line and are dropped before searching by line.
        var points = reader.GetMethod(token)!.GetSequencePoints().Where(p => !p.IsHidden).ToList();
        var point = points.First(p => p.StartLine == line);
        Assert.EndsWith("SymbolReaderTests.cs", point.Document!.Name);
        Assert.Equal(SymbolLanguages.CSharp, point.Document.Language);
        Assert.Contains(point.Document.GetMethods(), m => m.MethodDefinitionToken == token);
        // Offsets must already be ascending: the list is compared with a sorted copy of itself.
        Assert.True(points.Select(p => p.Offset).SequenceEqual(points.Select(p => p.Offset).Order()));
        Assert.NotNull(point.Document.Hash);
    }

    [Fact]
    public void StandalonePdb_IsReadAndMatchedAgainstItsModule()
    {
        var modulePath = typeof(SymbolReaderFactory).Assembly.Location;
        var token = typeof(SymbolReaderFactory).GetMethod(nameof(SymbolReaderFactory.CreateReader))!.MetadataToken;

        // The PDB sits beside the module, so only the extension changes.
        using var reader = new SymbolReaderFactory().CreateReader(File.OpenRead(Path.ChangeExtension(modulePath, ".pdb")));
        Assert.Equal(SymbolFormat.PortablePdb, reader.SymbolFormat);
        Assert.True(reader.Matches(ReadIdentity(modulePath)));
        // An identity with a fresh random Guid must not match.
        Assert.False(reader.Matches(new SymbolIdentity(Guid.NewGuid(), 1, 1)));

        var points = reader.GetMethod(token)!.GetSequencePoints().ToList();
        Assert.NotEmpty(points);
        // Every point of CreateReader must lie in its own source file.
        Assert.All(points, p => Assert.EndsWith("SymbolReaderFactory.cs", p.Document!.Name));

        // A stream that is no symbol file is refused.
        Assert.Throws<InvalidDataException>(() => new SymbolReaderFactory().CreateReader(new MemoryStream([1, 2, 3])));
    }

    [Fact]
    public void Locator_FindsEmbeddedSymbolsOrAMatchingSymbolFile()
    {
        var foundation = typeof(SymbolReaderFactory).Assembly.Location;
        var directory = Directory.CreateTempSubdirectory("welvotec-symbols-").FullName;
        try
        {
            // The temp directory is searched along with the Foundation build directory.
            var locator = new SymbolLocator(new SymbolReaderFactory(), [directory, Path.GetDirectoryName(foundation)!],
                Microsoft.Extensions.Logging.Abstractions.NullLogger<SymbolLocator>.Instance);

            var test = locator.LocateSymbols(typeof(SymbolReaderTests).Assembly.Location)!;
            Assert.Equal((SymbolFormat.PortableEmbedded, typeof(SymbolReaderTests).Assembly.Location), (test.Format, test.FilePath));

            // The symbol file of another build, beside a copy of the module, is passed over.
            var copy = Path.Combine(directory, Path.GetFileName(foundation));
            File.Copy(foundation, copy);
            // The PDB of the WelvoTec.Shared assembly is placed beside the copy under the
            // Foundation name, so the file names fit but the identity does not.
            File.Copy(Path.ChangeExtension(typeof(WelvoTec.Shared.Range<int>).Assembly.Location, ".pdb"), Path.ChangeExtension(copy, ".pdb"));
            var located = locator.LocateSymbols(copy)!;
            Assert.Equal((SymbolFormat.PortablePdb, "WelvoTec.Foundation.pdb"), (located.Format, Path.GetFileName(located.FilePath)));
            // The mismatched file beside the copy was skipped, so the result, still named
            // WelvoTec.Foundation.pdb, came from another searched location.
            Assert.NotEqual(Path.ChangeExtension(copy, ".pdb"), located.FilePath);
        }
        finally
        {
            // The recursive delete removes the copied files even when an assertion fails.
            Directory.Delete(directory, recursive: true);
        }
    }
}
