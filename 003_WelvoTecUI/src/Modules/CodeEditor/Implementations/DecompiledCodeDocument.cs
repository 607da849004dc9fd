using System.Collections.ObjectModel;
using System.Reactive.Linq;
using System.Runtime.Versioning;

using Microsoft.Extensions.Logging;

using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.Reading;
using WelvoTec.Foundation.Symbols;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class DecompiledCodeDocument : CodeDocument
{
    private readonly ISessionDatabase database;
    private readonly IDataService dataService;
    private readonly IDecompilerService decompilerService;
    private readonly ICodeLanguageService codeLanguageService;
    private readonly ICodeStatisticService codeStatisticService;
    private readonly ILogger<DecompiledCodeDocument> logger;

    private readonly BindableCollection<ICodeMethod> methods = new BindableCollection<ICodeMethod>();
    private readonly BindableCollection<string> errors = new BindableCollection<string>();

    private readonly Nito.AsyncEx.AsyncLock mutex = new Nito.AsyncEx.AsyncLock();

    /// <summary>
    /// Non-null exactly while the document is active; OnActivate uses it to reject a second
    /// activation.
    /// </summary>
    private IDisposable? updateSubscription;
    private ICodeEditorDocument? editorDocument;
    private ICodeDocumentStatistic? statistic;

    public DecompiledCodeDocument(ISessionDatabase database, ProfiledModule module, int typeDefinitionToken, IDataService dataService, IDecompilerService decompilerService, ICodeLanguageService codeLanguageService, ICodeStatisticService codeStatisticService,
        ILogger<DecompiledCodeDocument> logger)
    {
        this.database = database ?? throw new ArgumentNullException(nameof(database));
        Module = module ?? throw new ArgumentNullException(nameof(module));
        TypeDefinitionToken = typeDefinitionToken;
        this.dataService = dataService ?? throw new ArgumentNullException(nameof(dataService));
        this.decompilerService = decompilerService ?? throw new ArgumentNullException(nameof(decompilerService));
        this.codeLanguageService = codeLanguageService ?? throw new ArgumentNullException(nameof(codeLanguageService));
        this.codeStatisticService = codeStatisticService ?? throw new ArgumentNullException(nameof(codeStatisticService));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));

        Methods = new ReadOnlyObservableCollection<ICodeMethod>(methods);
        Errors = new ReadOnlyObservableCollection<string>(errors);
    }

    public ProfiledModule Module { get; }

    public int TypeDefinitionToken { get; }

    public override IReadOnlyList<ICodeMethod> Methods { get; }

    public override IReadOnlyList<string> Errors { get; }

    public override string Name => Strings.Decompile;

    public override string Description => Strings.DecompiledCodeDocumentDescription;

    public override CodeDocumentStatus Status => CodeDocumentStatus.None;

    public override ICodeEditorDocument? EditorDocument => editorDocument;

    public override ICodeDocumentStatistic? Statistic => statistic;

    private void SetEditorDocument(ICodeEditorDocument? value)
    {
        SetProperty(ref editorDocument, value, nameof(EditorDocument));
    }

    private void SetStatistic(ICodeDocumentStatistic? value)
    {
        SetProperty(ref statistic, value, nameof(Statistic));
    }

    private async Task<bool> TryDecompileAsync(CancellationToken cancellationToken)
    {
        using IDisposable inLoading = BeginDocumentLoading();
        using IDisposable inMutex = await mutex.LockAsync(cancellationToken);

        if (editorDocument != null)
        {
            return true;
        }

        // Errors from an earlier failed attempt are cleared before retrying.
        errors.Clear();

        DecompilerResult decompilerResult;

        try
        {
            decompilerResult = await decompilerService.DecompileAsync(database, Module, TypeDefinitionToken, cancellationToken);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            logger.LogError(e, "Failed to decompile source code.");
            errors.Add(Strings.CannotDecompileSourceCode);
            return false;
        }

        CodeEditorDocument document = new CodeEditorDocument(this)
                                      {
                                          Language = codeLanguageService.GetSyntaxLanguage(SymbolLanguages.CSharp)
                                      };
        // The editor document is built and filled before it is published through EditorDocument.
        document.SetText(decompilerResult.Code);

        SetEditorDocument(document);

        // must be done afterwards as methods collection handlers expect a valid document
        methods.AddRange(decompilerResult.Methods);

        return true;
    }

    private async Task<ICodeDocumentStatistic?> CreateStatisticAsync(IDataState dataState, CancellationToken cancellationToken)
    {
        using IDisposable inLoading = BeginStatisticLoading();
        using IDisposable inMutex = await mutex.LockAsync(cancellationToken);

        // A null data state, or one from another database, yields a null statistic, which clears
        // any shown statistic.
        if (dataState == null || dataState.Database != database)
        {
            return null;
        }

        return await codeStatisticService.GetDocumentStatisticAsync(dataState, Methods, cancellationToken);
    }

    protected override void OnActivate()
    {
        base.OnActivate();

        if (updateSubscription != null)
        {
            throw new InvalidOperationException("Document already activated.");
        }

        IObservable<bool> tryDecompileCompleted = Observable.FromAsync(TryDecompileAsync, ObservableHelper.CreateCurrentContextScheduler()).Catch((OperationCanceledException e) => Observable.Empty<bool>()).Where(success => success);
        IObservable<IDataState?> statisticDataState = this.ObserveProperty(d => d.Statistic).Select(s => s?.DataState);
        IObservable<IDataState?> dataStateChanged = dataService.ObserveProperty(s => s.Data);

        // Emits the service's data state only when it differs from the current statistic's. For
        // example, if the statistic was built for state A and the service switches to B, B is
        // emitted. Once the statistic for B is set, the pair (B, B) is filtered out.
        // DistinctUntilChanged stops B from being emitted twice in a row.
        IObservable<IDataState?> statisticDataStateChanged =
            statisticDataState.CombineLatest(dataStateChanged)
                              .Where(s => s.Item1 != s.Item2)
                              .Select(s => s.Item2)
                              .DistinctUntilChanged();

        updateSubscription =
            statisticDataStateChanged.CombineLatest(tryDecompileCompleted)
                                     .SelectLatest((item, cancellationToken) => CreateStatisticAsync(item.Item1, cancellationToken))
                                     .Subscribe(statistic => { SetStatistic(statistic); });
    }

    protected override void OnDeactivate()
    {
        if (updateSubscription != null)
        {
            // Cleared after disposal so the document can be activated again.
            updateSubscription.Dispose();
            updateSubscription = null;
        }

        base.OnDeactivate();
    }
}
