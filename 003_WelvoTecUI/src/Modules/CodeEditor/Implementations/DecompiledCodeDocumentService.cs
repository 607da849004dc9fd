using Microsoft.Extensions.Logging;

using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class DecompiledCodeDocumentService : IDecompiledCodeDocumentService
{
    private readonly IDataService dataService;
    private readonly IDecompilerService decompilerService;
    private readonly ICodeLanguageService codeLanguageService;
    private readonly ICodeStatisticService codeStatisticService;
    private readonly ILogger<DecompiledCodeDocument> documentLogger;

    public DecompiledCodeDocumentService(IDataService dataService, IDecompilerService decompilerService, ICodeLanguageService codeLanguageService, ICodeStatisticService codeStatisticService, ILogger<DecompiledCodeDocument> documentLogger)
    {
        this.dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        this.decompilerService = decompilerService ?? throw new ArgumentNullException(nameof(decompilerService));
        this.codeLanguageService = codeLanguageService ?? throw new ArgumentNullException(nameof(codeLanguageService));
        this.codeStatisticService = codeStatisticService ?? throw new ArgumentNullException(nameof(codeStatisticService));
        this.documentLogger = documentLogger ?? throw new ArgumentNullException(nameof(documentLogger));
    }

    public Task<ICodeDocument[]> GetDocumentsAsync(ISessionDatabase database, ProfiledMethod method, IEnumerable<ICodeDocument> existingDocuments, CancellationToken cancellationToken = default)
    {
        ProfiledModule module = method.Module;
        // Documents are keyed by the declaring type rather than by the method, so all methods of
        // one type share a document.
        int typeDefinitionToken = method.MethodDefinition.DeclaringType.Token;
        DecompiledCodeDocument? document = existingDocuments.OfType<DecompiledCodeDocument>().FirstOrDefault(d => d.Module == module && d.TypeDefinitionToken == typeDefinitionToken);

        if (document == null)
        {
            // The new document is not added to existingDocuments; callers receive it only through
            // the returned array.
            document = new DecompiledCodeDocument(database, module, typeDefinitionToken, dataService, decompilerService, codeLanguageService, codeStatisticService, documentLogger);
        }

        return Task.FromResult(new ICodeDocument[] { document });
    }
}
