using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Infrastructure;
using WelvoTec.UI.Core.Messages;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules;

namespace WelvoTec.UI;

/// <summary>
/// Starts the program: builds the services of the core and of every module, runs the modules in
/// their order, and saves the settings on exit.
/// </summary>
public partial class App : Application, IApplication
{
    public static new App Current => (App)Application.Current;

    /// <summary>
    /// Null until every module has configured its services.
    /// </summary>
    public IServiceProvider? Services { get; private set; }

    /// <summary>
    /// Held for the program's lifetime: a module may register itself with the (weak reference)
    /// messenger, as the ribbon module does to save its layout when the shell closes.
    /// </summary>
    private List<ApplicationModule> modules = [];

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        Licenses.SetActiproLicense();

        AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            GlobalExceptionHandler.HandleWPFException(Strings.ApplicationTitle, Strings.UnhandledExceptionErrorMessage, args);

        ProfilerAssemblies.EnableResolving();

        var commandLineParser = new CommandLineParser();
        var exitCode = commandLineParser.Parse(e.Args);
        // Help and version output leave no result either: the program ends after the message box.
        if (exitCode != 0 || commandLineParser.Result is not { } commandLineArgs)
        {
            Shutdown(exitCode);
            return;
        }

        modules = ModuleConfig.CreateModules().ToList();

        var services = new ServiceCollection();
        services.AddSingleton<IApplication>(this);
        services.AddSingleton<ICommandLineArgs>(commandLineArgs);
        CoreSetup.ConfigureServices(services);
        foreach (var module in modules)
        {
            module.ConfigureServices(services);
        }

        Services = services.BuildServiceProvider();

        foreach (var module in modules)
        {
            module.OnInitialized(Services);
        }

        Services.GetRequiredService<IMessenger>().Send(new ModulesInitializedMessage());

        CoreSetup.OnInitialized(Services);
    }

    protected override void OnExit(ExitEventArgs e)
    {
        ApplicationSettings.SaveAll(Services?.GetService<ILoggerFactory>()?.CreateLogger<App>());

        // Disposing the provider disposes the logger factory, which flushes the log file.
        (Services as IDisposable)?.Dispose();

        base.OnExit(e);
    }
}
