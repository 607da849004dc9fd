/*
 * Holds the code view of one symbol, filled from its Source and kept in step with the session's
 * current data. Setting Source copies its name, description, status, text and errors into this
 * document's own properties, and builds an editor document from the text. While the document is
 * active, a subscription compares the data state behind Statistic with the data service's current
 * data state and recomputes the statistic whenever they differ. Each OnActivate must be matched by
 * an OnDeactivate, because activating twice without deactivating throws.
 */
using ActiproSoftware.Text.Implementation;
using CommunityToolkit.Mvvm.ComponentModel;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;
using ActiproSoftware.Text;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Helpers;
using System.Reactive.Linq;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal partial class SymbolCodeDocument : CodeDocument, ISymbolCodeDocument
{
    private readonly WelvoTec.UI.Modules.Session.Interfaces.ISessionDatabase database;
    private readonly ActiproSoftware.Text.ISyntaxLanguage language;
    private readonly WelvoTec.UI.Modules.Data.Interfaces.IDataService dataService;
    private readonly WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeStatisticService codeStatisticService;
    /// <summary>
    /// Writable backing list for Errors; the constructor wraps it in a read-only observable view,
    /// so changes made here reach bindings on Errors.
    /// </summary>
    private readonly WelvoTec.UI.Core.Collections.BindableCollection<string> errors = new WelvoTec.UI.Core.Collections.BindableCollection<string>();
    /// <summary>
    /// Non-null only between OnActivate and OnDeactivate; OnActivate uses it to reject a second
    /// activation.
    /// </summary>
    private IDisposable? updateSubscription;

    private WelvoTec.UI.Modules.CodeEditor.Interfaces.CodeDocumentStatus status;

    private WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeEditorDocument? editorDocument;
    private WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeDocumentStatistic? statistic;

    private string name = string.Empty;
    private string description = string.Empty;

    public SymbolCodeDocument(WelvoTec.UI.Modules.CodeEditor.Interfaces.ISymbolDocumentIdentity identity,
        WelvoTec.UI.Modules.Session.Interfaces.ISessionDatabase database,
        IEnumerable<WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeMethod> methods,
        ActiproSoftware.Text.ISyntaxLanguage language, WelvoTec.UI.Modules.Data.Interfaces.IDataService dataService,
        WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeStatisticService codeStatisticService)
    {
        ArgumentNullException.ThrowIfNull(methods);

        this.Identity = identity ?? throw new ArgumentNullException("identity");
        this.database = database ?? throw new ArgumentNullException("database");
        this.language = language ?? throw new ArgumentNullException("language");
        this.dataService = dataService ?? throw new ArgumentNullException("dataService");
        this.codeStatisticService = codeStatisticService ?? throw new ArgumentNullException("codeStatisticService");
        this.Methods = methods.ToReadOnlyCollection();
        this.Errors = new ReadOnlyObservableCollection<string>(errors);
    }

    public WelvoTec.UI.Modules.CodeEditor.Interfaces.ISymbolDocumentIdentity Identity { get; }

    public override IReadOnlyList<WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeMethod> Methods { get; }

    public override IReadOnlyList<string> Errors { get; }

    public override string Name => name;

    public override string Description => description;

    public override WelvoTec.UI.Modules.CodeEditor.Interfaces.CodeDocumentStatus Status => status;

    public override WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeEditorDocument? EditorDocument => editorDocument;

    public override WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeDocumentStatistic? Statistic => statistic;

    private void SetName(string value) => SetProperty(ref name, value);

    private void SetDescription(string value) => SetProperty(ref description, value);

    private void SetStatus(WelvoTec.UI.Modules.CodeEditor.Interfaces.CodeDocumentStatus value) => SetProperty(ref status, value);

    private void SetEditorDocument(WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeEditorDocument? value) => SetProperty(ref editorDocument, value);

    private void SetStatistic(WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeDocumentStatistic? value) => SetProperty(ref statistic, value);

    /// <summary>
    /// A null text yields a null editor document, which clears EditorDocument when the source has
    /// no code.
    /// </summary>
    private CodeEditorDocument? CreateEditorDocument(string? text)
    {
        CodeEditorDocument? editorDocument = null;
        if (text != null)
        {
            editorDocument = new CodeEditorDocument(this)
            {
                Language = language
            };
            editorDocument.SetText(text);
        }

        return editorDocument;
    }

    /// <summary>
    /// The loading scope covers the whole method, early return included. A missing data state, or
    /// one from a different session database, gives null, so the statistic is cleared instead of
    /// being computed against unrelated data.
    /// </summary>
    private async Task<WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeDocumentStatistic?> CreateStatisticAsync(
        WelvoTec.UI.Modules.Data.Interfaces.IDataState? dataState, CancellationToken cancellationToken)
    {
        using (BeginStatisticLoading())
        {
            if (dataState is null || dataState.Database != this.database)
            {
                return null;
            }

            return await codeStatisticService.GetDocumentStatisticAsync(dataState, Methods, cancellationToken);
        }
    }

    protected override void OnActivate()
    {
        base.OnActivate();

        if (updateSubscription != null)
        {
            throw new InvalidOperationException("Document already activated.");
        }

        // Emits the data state the current statistic was built from, or null when there is no
        // statistic.
        var observeDataState = this.ObserveProperty(d => d.Statistic)
            .Select(s => s?.DataState);
        var observeMainDataState = dataService.ObserveProperty(s => s.Data);
        // Passes on the main data state only while it differs from the statistic's state. For
        // example, with a statistic built for state A, switching the main data to B emits B. Once
        // the statistic for B is set, the pair (B, B) is filtered out, so the loop stops.
        // DistinctUntilChanged keeps B from being requested twice in a row.
        var observeDetectedDataState = observeDataState
            .CombineLatest(observeMainDataState)
            .Where(s => s.Item1 != s.Item2)
            .Select(s => s.Item2)
            .DistinctUntilChanged();
        // Each result is written to Statistic, which feeds back into observeDataState and closes
        // the loop described above.
        updateSubscription = observeDetectedDataState
            .SelectLatest(CreateStatisticAsync)
            .Subscribe((WelvoTec.UI.Modules.CodeEditor.Interfaces.ICodeDocumentStatistic? statistic) =>
            {
                SetStatistic(statistic);
            });
    }

    protected override void OnDeactivate()
    {
        // Clearing the field after disposing is what lets a later OnActivate run again without
        // throwing.
        if (updateSubscription != null)
        {
            updateSubscription.Dispose();
            updateSubscription = null;
        }

        base.OnDeactivate();
    }

    [ObservableProperty]
    public partial WelvoTec.UI.Modules.CodeEditor.Interfaces.ISymbolCodeSource? Source { get; set; }

    /// <summary>
    /// A null source resets every derived property to its empty state, so nothing from the previous
    /// source stays visible.
    /// </summary>
    partial void OnSourceChanged(WelvoTec.UI.Modules.CodeEditor.Interfaces.ISymbolCodeSource? value)
    {
        ISymbolCodeSource? source = Source;
        if (source != null)
        {
            SetName(source.Name);
            SetDescription(source.Description);
            SetStatus(source.Status);
            SetEditorDocument(CreateEditorDocument(source.Text));
            // Deferring notifications makes the clear and refill reach listeners as one change
            // rather than one per error.
            using (errors.DeferNotifications())
            {
                errors.Clear();
                errors.AddRange(source.Errors);
            }
        }
        else
        {
            SetName(string.Empty);
            SetDescription(string.Empty);
            SetStatus(WelvoTec.UI.Modules.CodeEditor.Interfaces.CodeDocumentStatus.None);
            SetEditorDocument(null);
            errors.Clear();
        }
    }

}
