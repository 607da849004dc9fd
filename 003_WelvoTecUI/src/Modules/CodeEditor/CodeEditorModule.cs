/*
 * Registers the code editor's settings and services in the container, then, once the provider is
 * built, puts the editor view into the docking service's tool views. ConfigureServices has to run
 * before OnInitialized, because OnInitialized resolves IDockingService and CodeEditorView from the
 * finished provider. All services here are singletons, so every consumer shares one instance of
 * each. The view is transient, but OnInitialized resolves it only once.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Mvvm.Docking;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CodeEditor.Implementations;
using WelvoTec.UI.Modules.CodeEditor.Interfaces;
using WelvoTec.UI.Modules.CodeEditor.Views;

namespace WelvoTec.UI.Modules.CodeEditor;

internal class CodeEditorModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<ICodeEditorSettings, CodeEditorSettings>();

        services.AddSingleton<ICodeDocumentManager, CodeDocumentManager>();
        services.AddSingleton<ICodeEditorCommands, CodeEditorCommands>();
        services.AddSingleton<ICodeEditorNavigationService, CodeEditorNavigationService>();
        services.AddSingleton<ICodeEditorViewModel, CodeEditorViewModel>();
        services.AddSingleton<ICodeLanguageService, CodeLanguageService>();
        services.AddSingleton<ICodeLoaderService, CodeLoaderService>();
        services.AddSingleton<ICodeLocatorService, CodeLocatorService>();
        services.AddSingleton<ICodeMatchService, CodeMatchService>();
        // CodePathService is built by a factory that passes the resolved settings in directly, so
        // the container never has to choose one of its constructors.
        services.AddSingleton<ICodePathService>(s => new CodePathService(s.GetRequiredService<ICodeEditorSettings>()));
        services.AddSingleton<ICodeStatisticService, CodeStatisticService>();
        services.AddSingleton<IDecompiledCodeDocumentService, DecompiledCodeDocumentService>();
        services.AddSingleton<IDecompilerService, DecompilerService>();
        services.AddSingleton<ISymbolCodeDocumentService, SymbolCodeDocumentService>();
        services.AddSingleton<ISymbolCodeSourceService, SymbolCodeSourceService>();

        // Transient, so each resolution makes a new view instance. Only the single instance
        // resolved in OnInitialized gets docked.
        services.AddTransient<CodeEditorView>();
    }

    public override void OnInitialized(IServiceProvider services)
    {
        ArgumentNullException.ThrowIfNull(services);

        var dockingService = services.GetRequiredService<IDockingService>();
        var codeEditorView = services.GetRequiredService<CodeEditorView>();
        // The view resolved above is the one shown as a tool view, so any message subscription it
        // makes belongs to that instance.
        dockingService.ToolViews.Add(codeEditorView);
    }
}
