/*
 * Builds the code-editor documents for one profiled method from its debug symbols.
 * GetDocumentsAsync opens a read transaction and reads the method's sequence points through a
 * symbol reader. For each distinct source document, it either reuses a caller-supplied
 * SymbolCodeDocument with the same identity or captures what is needed to build a new one. Only
 * after the connection is released are new documents created and given a source: embedded text
 * first, then a file found by the locator, then a not-found placeholder. Duplicate identities in
 * the input and output are logged, never rejected.
 */
using System.Diagnostics;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Data;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

class SymbolCodeDocumentService(
    ICodeLocatorService codeLocatorService,
    ICodeLanguageService codeLanguageService,
    IDataService dataService,
    ICodeStatisticService codeStatisticService,
    ISymbolCodeSourceService symbolCodeSourceService,
    ILogger<SymbolCodeDocumentService> logger
) : ISymbolCodeDocumentService
{
    private readonly ICodeLocatorService codeLocatorService = codeLocatorService ?? throw new ArgumentNullException(nameof(codeLocatorService));
    private readonly ICodeLanguageService codeLanguageService = codeLanguageService ?? throw new ArgumentNullException(nameof(codeLanguageService));
    private readonly IDataService dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
    private readonly ICodeStatisticService codeStatisticService = codeStatisticService ?? throw new ArgumentNullException(nameof(codeStatisticService));
    private readonly ISymbolCodeSourceService symbolCodeSourceService = symbolCodeSourceService ?? throw new ArgumentNullException(nameof(symbolCodeSourceService));
    private readonly ILogger<SymbolCodeDocumentService> logger = logger ?? throw new ArgumentNullException(nameof(logger));

    /// <summary>
    /// Returns documents in the order their identity first appears among the method's sequence
    /// points. Reused documents are the very instances passed in. The result is empty when no
    /// symbol reader exists for the module or the symbols lack the method.
    /// </summary>
    public async Task<ICodeDocument[]> GetDocumentsAsync(ISessionDatabase database, ProfiledMethod method, IEnumerable<ICodeDocument> existingDocuments, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(database, nameof(database));
        ArgumentNullException.ThrowIfNull(method, nameof(method));
        ArgumentNullException.ThrowIfNull(existingDocuments, nameof(existingDocuments));

        CheckForDuplicateIdentities("Existing documents", existingDocuments);

        // A repeated identity keeps its first document; the duplicate check above only reports
        // it. Documents that are not SymbolCodeDocument are never reused.
        var existingDocumentsDictionary = existingDocuments.OfType<SymbolCodeDocument>().DistinctBy(d => d.Identity).ToDictionary(d => d.Identity);

        // The inner block disposes the transaction and connection before the loop below runs. File
        // location and source creation therefore happen outside the read transaction.
        DocumentResult[] documentResults;
        {
            await using var connection = await database.OpenConnectionAsync(cancellationToken);
            await using var transaction = await connection.BeginTransactionAsync(LockMode.Read, cancellationToken);

            documentResults = await GetDocumentResultsAsync(connection, method, existingDocumentsDictionary, cancellationToken);
        }

        var documents = new List<ICodeDocument>();
        foreach (var documentResult in documentResults)
        {
            // DocumentResult has only these two subtypes, so the discard arm signals a broken
            // assumption rather than a real case.
            var document = documentResult switch
            {
                ExistingDocumentResult(var existingDocument) => existingDocument,
                NewDocumentResult newDocumentResult => await CreateDocumentAsync(database, newDocumentResult, cancellationToken),
                _ => throw new UnreachableException()
            };

            documents.Add(document);
        }

        // A reused document can share an identity with another returned document, so the output is
        // checked again; like the input check, this only logs.
        CheckForDuplicateIdentities("Returned documents", documents);

        return documents.ToArray();
    }

    /// <summary>
    /// Only SymbolCodeDocument instances take part. Every later document with an identity already
    /// seen is compared against the first one stored, so three copies produce two log entries. This
    /// method never throws.
    /// </summary>
    private void CheckForDuplicateIdentities(string label, IEnumerable<ICodeDocument> documents)
    {
        var lookup = new Dictionary<ISymbolDocumentIdentity, SymbolCodeDocument>();

        foreach (var document in documents.OfType<SymbolCodeDocument>())
        {
            if (lookup.TryGetValue(document.Identity, out var duplicate))
            {
                logger.LogError(
                    "{Label}: Duplicate symbol code document identities." +
                    "\nFirst document: {FirstDocument}" +
                    "\nSecond document: {SecondDocument}." +
                    "\nSource code equal: {IsSourceEqual}.",
                    label,
                    new { Identity = duplicate.Identity.ToString(), duplicate.Source?.FileName },
                    new { Identity = document.Identity.ToString(), document.Source?.FileName },
                    string.Equals(duplicate.Source?.Text, document.Source?.Text));
            }
            else
            {
                lookup.Add(document.Identity, document);
            }
        }
    }

    /// <summary>
    /// The whole symbol read runs inside the connection callback, so the reader and its documents
    /// are only used while the connection is open. DistinctBy keeps the first sequence point's
    /// document for each identity, which sets the output order.
    /// </summary>
    private async Task<DocumentResult[]> GetDocumentResultsAsync(ISessionDatabaseConnection connection, ProfiledMethod method, Dictionary<ISymbolDocumentIdentity, SymbolCodeDocument> existingDocuments, CancellationToken cancellationToken)
    {
        return await connection.InvokeAsync(context =>
        {
            var module = method.Module;

            // A null reader (no symbols for the module) falls through to the empty result below.
            using var symbolReader = context.SymbolStores.TryCreateSymbolReader(module.Id);

            if (symbolReader is not null)
            {
                var symbolMethod = symbolReader.GetMethod(method.MethodDefinition.Token);
                if (symbolMethod is not null)
                {
                    return symbolMethod
                        .GetSequencePoints()
                        .Select(sequencePoint => sequencePoint.Document)
                        .DistinctBy(symbolDocument => new SymbolDocumentIdentity(symbolDocument))
                        .Select(symbolDocument => CreateDocumentResult(module, symbolDocument, existingDocuments))
                        .ToArray();
                }
            }

            return [];
        }, cancellationToken);
    }

    /// <summary>
    /// A new result holds a CodeMethod for every method the symbol document reports, not only the
    /// profiled one. It also holds the raw embedded source bytes, which are null when the symbols
    /// carry none.
    /// </summary>
    private static DocumentResult CreateDocumentResult(ProfiledModule module, ISymbolDocument symbolDocument, Dictionary<ISymbolDocumentIdentity, SymbolCodeDocument> existingDocuments)
    {
        var identity = new SymbolDocumentIdentity(symbolDocument);

        if (existingDocuments.TryGetValue(identity, out var existingDocument))
        {
            return new ExistingDocumentResult(existingDocument);
        }

        var methods = symbolDocument
            .GetMethods()
            .Select(symbolMethod => CreateCodeMethod(identity, module, symbolMethod))
            .ToArray();

        byte[]? embeddedSource = symbolDocument.GetEmbeddedSource();

        return new NewDocumentResult(identity, methods, embeddedSource);
    }

    /// <summary>
    /// Converts each sequence point into a CodeSequence with flags. Extern marks points whose
    /// document differs from the one being built, as when a method's body spans several files. A
    /// hidden point in another file gets Hidden | Extern; a visible point in this file gets None.
    /// </summary>
    private static CodeMethod CreateCodeMethod(ISymbolDocumentIdentity documentIdentity, ProfiledModule module, ISymbolMethod symbolMethod)
    {
        // Caches the extern decision per symbol document so an identity is built once per document
        // rather than once per sequence point.
        var isExternCache = new Dictionary<ISymbolDocument, bool>();

        var sequences = symbolMethod
            .GetSequencePoints()
            .Select(sp =>
            {
                if (!isExternCache.TryGetValue(sp.Document, out var isExtern))
                {
                    var symbolDocumentIdentity = new SymbolDocumentIdentity(sp.Document);

                    isExtern = !documentIdentity.Equals(symbolDocumentIdentity);
                    isExternCache.Add(sp.Document, isExtern);
                }

                var flags = CodeSequenceFlags.None;

                if (sp.IsHidden)
                {
                    flags |= CodeSequenceFlags.Hidden;
                }

                if (isExtern)
                {
                    flags |= CodeSequenceFlags.Extern;
                }

                return new CodeSequence(sp.Offset, sp.StartLine, sp.EndLine, sp.StartColumn, sp.EndColumn, flags);
            });

        // The sequences query is passed as is, without ToArray, so the conversion above runs
        // whenever CodeMethod enumerates it.
        return new CodeMethod(module, symbolMethod.MethodDefinitionToken, sequences);
    }

    /// <summary>
    /// The syntax language comes from the identity's language. The source is chosen in a fixed
    /// order: readable embedded text, then a file from the code locator, then a not-found source
    /// named after the identity.
    /// </summary>
    private async Task<SymbolCodeDocument> CreateDocumentAsync(ISessionDatabase database, NewDocumentResult documentResult, CancellationToken cancellationToken)
    {
        var syntaxLanguage = codeLanguageService.GetSyntaxLanguage(documentResult.Identity.Language);

        var document = new SymbolCodeDocument(
            documentResult.Identity,
            database,
            documentResult.Methods,
            syntaxLanguage,
            dataService,
            codeStatisticService);

        // Null here covers both missing embedded bytes and bytes that failed to decode; either way
        // the locator is tried next.
        string? embeddedSourceCode = documentResult.EmbeddedSource != null ? ReadEmbeddedSource(documentResult.EmbeddedSource) : null;

        if (embeddedSourceCode is not null)
        {
            document.Source = symbolCodeSourceService.CreateEmbeddedSource(document.Identity.Name, embeddedSourceCode);
        }
        else
        {
            // This is the only await on external lookup and runs once per new document, one
            // document at a time, in the loop of GetDocumentsAsync.
            var codeLocatorResult = await codeLocatorService.TryLocateCodeAsync(document.Identity, cancellationToken);
            if (codeLocatorResult is not null)
            {
                document.Source = symbolCodeSourceService.CreateFileSource(codeLocatorResult.FileName, codeLocatorResult.FileContent, codeLocatorResult.MatchStatus);
            }
            else
            {
                document.Source = symbolCodeSourceService.CreateNotFoundSource(document.Identity.Name);
            }
        }

        return document;
    }

    /// <summary>
    /// StreamReader decodes as UTF-8 unless a byte order mark selects another encoding. Any
    /// exception is logged as a warning and turned into null so the caller can fall back to
    /// locating the file.
    /// </summary>
    private string? ReadEmbeddedSource(byte[] embeddedSource)
    {
        try
        {
            using var memoryStream = new MemoryStream(embeddedSource);
            using var streamReader = new StreamReader(memoryStream);
            return streamReader.ReadToEnd();
        }
        catch (Exception ex)
        {
            logger.LogWarning(ex, "An error happened while trying to read embedded source code.");
            return null;
        }
    }

    /// <summary>
    /// Base of a closed set of results: an existing document to reuse, or the identity, methods and
    /// embedded bytes needed to create one later outside the transaction.
    /// </summary>
    private record DocumentResult;

    private record ExistingDocumentResult(SymbolCodeDocument ExistingDocument) : DocumentResult;

    private record NewDocumentResult(
        ISymbolDocumentIdentity Identity,
        ICodeMethod[] Methods,
        byte[]? EmbeddedSource
    ) : DocumentResult;
}
