using ICSharpCode.Decompiler;
using ICSharpCode.Decompiler.CSharp;
using ICSharpCode.Decompiler.CSharp.OutputVisitor;
using ICSharpCode.Decompiler.CSharp.Syntax;
using ICSharpCode.Decompiler.DebugInfo;
using ICSharpCode.Decompiler.IL;
using ICSharpCode.Decompiler.Metadata;
using ICSharpCode.Decompiler.TypeSystem;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using SequencePoint = ICSharpCode.Decompiler.DebugInfo.SequencePoint;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class DecompilerService : IDecompilerService
{
    public async Task<DecompilerResult> DecompileAsync(ISessionDatabase database, ProfiledModule module,
        int typeDefinitionToken, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(database);
        ArgumentNullException.ThrowIfNull(module);

        // The connection and the optional transaction stay open until InvokeAsync returns, so the
        // module stream is read while both are alive.
        await using ISessionDatabaseConnection c = await database.OpenConnectionAsync(cancellationToken);
        await using ISessionDatabaseTransaction? t = await c.BeginTransactionAsync(LockMode.Read, cancellationToken);
        return await c.InvokeAsync(
            context => Decompile(context, module, typeDefinitionToken),
            cancellationToken);
    }

    /// <summary>
    /// Runs inside the database invoke context; the PE image is read from the database, never from
    /// disk.
    /// </summary>
    private static DecompilerResult Decompile(ISessionDatabaseInvokeContext databaseContext, ProfiledModule module,
        int typeDefinitionToken)
    {
        DecompilerSettings decompilerSettings = new()
        {
            // Need memory stream, otherwise decompilation fails after blob I/O connection is closed.
            LoadInMemory = true,

            // Ignore unresolvable references, such as unreferenced assemblies or missing packages:
            ThrowOnAssemblyResolveErrors = false,

            // Prevent the decompiler from generating local methods to handle iterators.
            // It would be preferable to decompile the iterators into classes like Microsoft's compiler does,
            // but the decompiler does not support this and decompiled code does not match if local functions are generated:
            AsyncAwait = false,
            YieldReturn = false
        };

        using PEFile file = CreatePEFile(databaseContext, module, decompilerSettings);
        // The resolver takes its stream options from LoadInMemory, so references are prefetched in
        // the same way as the module itself.
        UniversalAssemblyResolver resolver = new(file.FileName, decompilerSettings.ThrowOnAssemblyResolveErrors,
            file.DetectTargetFrameworkId(), file.DetectRuntimePack(),
            decompilerSettings.LoadInMemory ? PEStreamOptions.PrefetchMetadata : PEStreamOptions.Default,
            decompilerSettings.ApplyWindowsRuntimeProjections ? MetadataReaderOptions.ApplyWindowsRuntimeProjections : MetadataReaderOptions.None);
        CSharpDecompiler decompiler = new(
            new DecompilerTypeSystem(file, resolver, decompilerSettings),
            decompilerSettings)
        {
            CancellationToken = databaseContext.CancellationToken
        };
        EntityHandle token = MetadataTokens.EntityHandle(typeDefinitionToken);
        SyntaxTree output = decompiler.Decompile(token);

        using StringWriter str = new();
        TokenWriter writer = new TextWriterTokenWriter(str);
        // Wrapping the writer records output locations in the syntax tree; CreateSequencePoints
        // below depends on them, so printing must happen first.
        writer = TokenWriter.WrapInWriterThatSetsLocationsInAST(writer);
        output.AcceptVisitor(new CSharpOutputVisitor(writer, decompilerSettings.CSharpFormattingOptions));
        string text = str.ToString();

        Dictionary<ILFunction, List<SequencePoint>> functionSequencePoints = decompiler.CreateSequencePoints(output);
        IEnumerable<CodeMethod> methods = CreateCodeMethods(module, functionSequencePoints);
        return new DecompilerResult(text, methods);
    }

    private static IEnumerable<CodeMethod> CreateCodeMethods(ProfiledModule module,
        Dictionary<ILFunction, List<SequencePoint>> functionSequencePoints)
    {
        // Methods that yield no sequences, are corrupted or are entirely hidden produce no
        // CodeMethod and so carry no line statistics.
        foreach ((ILFunction function, List<SequencePoint> decompiledSequencePoints) in functionSequencePoints)
        {
            if (function.Method is null)
            {
                continue;
            }

            if (function.Method.MetadataToken.IsNil)
            {
                // Ignore compiler-generated methods, which have nil token.
                continue;
            }

            List<CodeSequence>? sequences = CreateCodeSequences(function, decompiledSequencePoints);
            if (sequences is null)
            {
                continue;
            }

            // A method whose sequences are all hidden has no line to show timing on.
            bool hasVisible = sequences.Any(s => !s.IsHidden);
            if (!hasVisible)
            {
                continue;
            }

            // The token is taken from the method, not the type, so each CodeMethod is keyed by its
            // own method definition token.
            int token = MetadataTokens.GetToken(function.Method.MetadataToken);
            yield return new CodeMethod(module, token, sequences);
        }
    }

    /// <summary>
    /// Creates code sequences for a method, or provides null if the method is corrupted.
    /// </summary>
    private static List<CodeSequence>? CreateCodeSequences(ILFunction function,
        List<SequencePoint> decompiledSequencePoints)
    {
        // The result covers IL offsets from zero to CodeSize without gaps: untracked ranges become
        // offset-only sequences. For points 0-4 and 8-12 in 20 bytes: 0, 4, 8, 12.
        List<CodeSequence> sequences = [];
        // Points are sorted by offset so gaps and overlaps can be found in one pass.
        decompiledSequencePoints = decompiledSequencePoints.OrderBy(s => s.Offset)
            .ToList();

        // Holds the end offset of the previous point; a start before it means overlapping ranges.
        int offset = 0;
        foreach (SequencePoint sequencePoint in decompiledSequencePoints)
        {
            if (offset > sequencePoint.Offset)
            {
                // Sequences are corrupted on method. Such methods are discarded. They are likely from obfuscated
                // binaries that intentionally contain invalid debug data. There are also other anomalies, such as
                // sequences with spans of zero IL instructions. These should not be discarded. They may be from
                // multi-line local functions.
                return null;
            }

            if (offset < sequencePoint.Offset)
            {
                // Sequence for instructions without source file or line information.
                sequences.Add(new CodeSequence(offset));
            }

            if (sequencePoint.Offset == sequencePoint.EndOffset)
            {
                // If both bounds are identical, there is no sequence. But this should never happen.
                throw new InvalidOperationException("Decompiled code sequence is zero instructions long.");
            }

            // Sequence for actual code in source file.
            sequences.Add(new CodeSequence(
                sequencePoint.Offset,
                sequencePoint.StartLine,
                sequencePoint.EndLine,
                sequencePoint.StartColumn,
                sequencePoint.EndColumn,
                sequencePoint.IsHidden ? CodeSequenceFlags.Hidden : 0));

            // The next point must start at or after this end offset.
            offset = sequencePoint.EndOffset;
        }

        // CodeSize is compared to the last end, so a method with no points at all becomes a single
        // offset-only sequence from zero.
        if (offset < function.CodeSize)
        {
            // Remaining "invisible" instructions after last sequence point.
            sequences.Add(new CodeSequence(offset));
        }

        return sequences;
    }

    /// <summary>
    /// Throws ArgumentException when the module has no file name row or no stored stream.
    /// </summary>
    private static PEFile CreatePEFile(ISessionDatabaseInvokeContext databaseContext, ProfiledModule module,
        DecompilerSettings settings)
    {
        string? fileName = databaseContext.Connection.ExecuteScalar<string?>("""
            select FileName from Modules where Id = @ModuleId
            """, new { ModuleId = module.Id });
        if (fileName is null)
        {
            throw new ArgumentException("Module has no filename.", nameof(module));
        }

        Stream? stream = databaseContext.Modules.TryOpenModuleStream(module.Id);
        if (stream is null)
        {
            throw new ArgumentException("Failed to open module file from profiling database.", nameof(module));
        }

        return new PEFile(fileName, stream, PEStreamOptions.PrefetchEntireImage,
            settings.ApplyWindowsRuntimeProjections ? MetadataReaderOptions.ApplyWindowsRuntimeProjections : MetadataReaderOptions.None);
    }
}
