/*
 * View model for the dockable source-code tool window, which is docked at the bottom and open by
 * default. It exposes the global settings, the editor settings, the editor commands and the
 * document manager for binding. It also tracks whether the current session's data offers hit
 * counts.
 */
using System.Reactive.Linq;

using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;

using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.Session.Interfaces;

namespace WelvoTec.UI.Modules.CodeEditor.Implementations;

internal class CodeEditorViewModel : ToolViewModel, ICodeEditorViewModel
{
    private bool hasHitCounts;

    public CodeEditorViewModel(
        IGlobalSettings globalSettings,
        ICodeEditorSettings editorSettings,
        ICodeEditorCommands editorCommands,
        ICodeDocumentManager documentManager,
        IDataService dataService)
    {
        // The data service is used only for the subscription set up below, so it is checked but
        // not stored.
        ArgumentNullException.ThrowIfNull(dataService);

        GlobalSettings = globalSettings ?? throw new ArgumentNullException(nameof(globalSettings));
        EditorSettings = editorSettings ?? throw new ArgumentNullException(nameof(editorSettings));
        EditorCommands = editorCommands ?? throw new ArgumentNullException(nameof(editorCommands));
        DocumentManager = documentManager ?? throw new ArgumentNullException(nameof(documentManager));

        DefaultDockSide = Side.Bottom;
        DockState = DockingWindowState.Docked;

        SerializationId = "CodeEditor";

        Title = Strings.SourceCode;

        IsOpenByDefault = true;
        
        // Handle session changes
        dataService.ObserveProperty(s => s.Data)
            .Select(d => d?.Database)
            .DistinctUntilChanged()
            .SelectLatest(
                async (database, cancellationToken) => database is not null
                    ? await database.InvokeAsync(c => c.Connection.Headers.HitCountsAvailable, cancellationToken) : true)
            .Subscribe(
                (value) =>
                {
                    HasHitCounts = value;
                });
    }

    public IGlobalSettings GlobalSettings
    {
        get;
    }

    public ICodeEditorSettings EditorSettings
    {
        get;
    }

    public ICodeEditorCommands EditorCommands
    {
        get;
    }

    public ICodeDocumentManager DocumentManager
    {
        get;
    }

    public bool HasHitCounts
    {
        get => hasHitCounts;
        // Assignments go through SetProperty, and only the session subscription in the constructor
        // assigns a value.
        private set => SetProperty(ref hasHitCounts, value);
    }
}
