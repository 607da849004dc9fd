/*
 * Registers the session configurator's services in the dependency injection container and builds
 * its main view model. Settings types go through AddSettings and shared services are singletons.
 * The session forms, their helper models, validators and views are transient, so each resolution
 * yields fresh objects. Two dependency bundles are assembled by hand from other registrations. The
 * view model comes from CreateSessionConfiguratorViewModel, which resolves the six session forms
 * and passes them on together with the dialog settings, the configurator settings and the message
 * box service.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Attach.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.AspNetCore;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.Executable;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.ServiceProcess.Service;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared.EnvironmentVariables;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Attach.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.IIS;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.AspNetCore;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;
using WelvoTec.UI.Modules.SessionConfigurator.Views;

namespace WelvoTec.UI.Modules.SessionConfigurator;

class SessionConfiguratorModule : ApplicationModule
{
    public override void ConfigureServices(IServiceCollection services)
    {
        ArgumentNullException.ThrowIfNull(services);

        services.AddSettings<IExecutableSessionFormSettings, ExecutableSessionFormSettings>();
        services.AddSettings<IIISExpressSessionFormSettings, IISExpressSessionFormSettings>();
        services.AddSettings<IAspNetCoreSessionFormSettings, AspNetCoreSessionFormSettings>();
        services.AddSettings<IServiceSessionFormSettings, ServiceSessionFormSettings>();
        services.AddSettings<IAttachToProcessSessionFormSettings, AttachToProcessSessionFormSettings>();
        services.AddSettings<IIISSessionFormSettings, IISSessionFormSettings>();
        services.AddSettings<IProfilingFiltersDialogSettings, ProfilingFiltersDialogSettings>();
        services.AddSettings<ISessionConfiguratorDialogSettings, SessionConfiguratorDialogSettings>();
        services.AddSettings<ISessionConfiguratorSettings, SessionConfiguratorSettings>();

        // One instance of each is shared by every consumer in the container; for example, every
        // SessionFormDependencies holds the same IProfilingFilterService object.
        services.AddSingleton<IIISExpressConfigDetector, IISExpressConfigDetector>();
        services.AddSingleton<IIISProfilableItemService, IISProfilableItemService>();
        services.AddSingleton<IProfilingFilterService, ProfilingFilterService>();
        services.AddSingleton<ISessionConfiguratorService, SessionConfiguratorService>();

        // Transient: each GetRequiredService call builds a new object, so two consumers that both
        // ask for, say, IMethodFilterModel each get their own model and share no state.
        services.AddTransient<IExecutableSessionForm, ExecutableSessionForm>();
        services.AddTransient<IIISSessionForm, IISSessionForm>();
        services.AddTransient<IAspNetCoreSessionForm, AspNetCoreSessionForm>();
        services.AddTransient<IIISExpressSessionForm, IISExpressSessionForm>();
        services.AddTransient<IIISExpressFlagsModel, IISExpressFlagsModel>();
        services.AddTransient<IIISProfilableItemSelectorModel, IISProfilableItemSelectorModel>();
        services.AddTransient<IServiceSessionForm, ServiceSessionForm>();
        services.AddTransient<IAttachToProcessSessionForm, AttachToProcessSessionForm>();
        services.AddTransient<IServiceSelectorModel, ServiceSelectorModel>();
        services.AddTransient<IServerVersionSelectorModel, ServerVersionSelectorModel>();
        services.AddTransient<ISiteSelectorModel, SiteSelectorModel>();
        services.AddTransient<IProcessSelectorModel, ProcessSelectorModel>();
        services.AddTransient<IBrowserSelectorModel, BrowserSelectorModel>();
        services.AddTransient<IWebOptionsViewModel, WebOptionsViewModel>();
        services.AddTransient<IMethodFilterModel, MethodFilterModel>();
        // Built by hand so that only EnvironmentVariableService is filled from the container. The
        // lambda runs only at resolution time, so registration order does not matter.
        // IEnvironmentVariableService is not registered in this method, so it has to be registered
        // somewhere else, or GetRequiredService throws InvalidOperationException on resolution.
        services.AddTransient<IProcessSessionFormDependencies>(provider => new ProcessSessionFormDependencies
        {
            EnvironmentVariableService = provider.GetRequiredService<IEnvironmentVariableService>(),
        });
        services.AddTransient<IServiceProcessSessionFormDependencies, ServiceProcessSessionFormDependencies>();
        services.AddTransient<IAttachSessionFormDependencies, AttachSessionFormDependencies>();
        services.AddTransient<IProfilingFiltersViewModel, ProfilingFiltersViewModel>();
        services.AddTransient<IProfilingFlagsModel, ProfilingFlagsModel>();
        services.AddTransient<IProfilingLevelModel, ProfilingLevelModel>();
        services.AddTransient<IProfilingModeModel, ProfilingModeModel>();
        // Registered through a factory so the view model receives the six forms resolved under
        // their own interfaces; none of them is registered as ISessionForm, so the container would
        // not collect them by itself.
        services.AddTransient<ISessionConfiguratorViewModel>(CreateSessionConfiguratorViewModel);
        // Each resolution creates a new bundle. ProfilingMode, MethodFilter, ProfilingLevel and
        // ProfilingFlags are transient and therefore new per bundle, while ProfilingFilterService
        // is the shared singleton. ITriggerService is not registered here and must exist elsewhere
        // in the container.
        services.AddTransient<ISessionFormDependencies>(provider => new SessionFormDependencies
        {
            TriggerService = provider.GetRequiredService<ITriggerService>(),
            ProfilingFilterService = provider.GetRequiredService<IProfilingFilterService>(),
            ProfilingMode = provider.GetRequiredService<IProfilingModeModel>(),
            MethodFilter = provider.GetRequiredService<IMethodFilterModel>(),
            ProfilingLevel = provider.GetRequiredService<IProfilingLevelModel>(),
            ProfilingFlags = provider.GetRequiredService<IProfilingFlagsModel>(),
        });
        // Validators are keyed by the form interface they check, so a request for
        // IValidator<IIISSessionForm> gets IISSessionFormValidator, and a new validator is built
        // for each request.
        services.AddTransient<FluentValidation.IValidator<IExecutableSessionForm>, ExecutableSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IProcessSessionForm>, ProcessSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IServiceProcessSessionForm>, ServiceProcessSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IAttachSessionForm>, AttachSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IAttachToProcessSessionForm>, AttachToProcessSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<ISessionForm>, SessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IServiceSessionForm>, ServiceSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IIISSessionForm>, IISSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IIISExpressSessionForm>, IISExpressSessionFormValidator>();
        services.AddTransient<FluentValidation.IValidator<IAspNetCoreSessionForm>, AspNetCoreSessionFormValidator>();
        services.AddTransient<SessionConfiguratorView>();
        services.AddTransient<ProfilingFiltersView>();

        services.AddFunc<SessionConfiguratorView>();
        services.AddFunc<ProfilingFiltersView>();

        // The environment variable feature adds its own registrations through this call, after the
        // module's own registrations.
        EnvironmentVariableSetup.ConfigureServices(services);
    }

    /// <summary>
    /// No work runs once the provider is built; this module does everything in ConfigureServices.
    /// </summary>
    public override void OnInitialized(IServiceProvider services)
    {
    }

    static ISessionConfiguratorViewModel CreateSessionConfiguratorViewModel(IServiceProvider services)
    {
        // The array order is the order the view model receives the forms, from the executable form
        // to the service form. Because each form is transient, every view model gets its own form
        // instances, so resolving the view model twice yields twelve distinct form objects.
        var forms = new ISessionForm[]
        {
            services.GetRequiredService<IExecutableSessionForm>(),
            services.GetRequiredService<IAspNetCoreSessionForm>(),
            services.GetRequiredService<IIISExpressSessionForm>(),
            services.GetRequiredService<IIISSessionForm>(),
            services.GetRequiredService<IAttachToProcessSessionForm>(),
            services.GetRequiredService<IServiceSessionForm>()
        };

        return new SessionConfiguratorViewModel(services.GetRequiredService<ISessionConfiguratorDialogSettings>(),
                                                services.GetRequiredService<ISessionConfiguratorSettings>(),
                                                services.GetRequiredService<IMessageBoxService>(),
                                                forms);
    }
}
