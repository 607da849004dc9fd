/*
 * Sets up the application's dependency injection: ConfigureServices registers settings, logging,
 * UI services, the web API client and a few factory-built singletons, and OnInitialized runs after
 * the provider is built. The private Create methods are factory delegates, so each runs on first
 * resolution and its result is kept as a singleton. The web API client sends through the shared
 * HttpClient singleton. The recent-document manager is tied to CoreSettings so that its list is
 * stored whenever those settings save.
 */
using System.Net;
using System.Net.Http;
using ActiproSoftware.Windows.DocumentManagement;
using CommunityToolkit.Mvvm.Messaging;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using WelvoTec.Foundation.Common;
using WelvoTec.Foundation.Services;
using WelvoTec.Foundation.Trigger;
using WelvoTec.UI.Core.Helpers;
using WelvoTec.UI.Core.Services.Implementations;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.Web.Client;
using WelvoTec.Web.Client.Tracking;
using Serilog.Events;

namespace WelvoTec.UI.Core.Services;

internal static class CoreServiceSetup
{
	public static void ConfigureServices([NotNull] IServiceCollection services)
	{
		ArgumentNullException.ThrowIfNull(services);

		services.AddSettings<ILoggerSettings, LoggerSettings>();
		// This must come before AddLogging, which adds its default ILoggerFactory only when none
		// is registered, so this factory wins.
		services.AddSingleton(CreateLoggerFactory);
		services.AddLogging();

		services.AddSettings<ICoreSettings, CoreSettings>();
		services.AddSettings<IGlobalSettings, GlobalSettings>();

		services.AddSingleton<IBrowserService, BrowserService>();
		services.AddSingleton<ICustomerService, CustomerService>();
		services.AddSingleton<IDeferService, DeferService>();
		services.AddSingleton<IDialogService, DialogService>();
		services.AddSingleton<IDirectoryPickerService, DirectoryPickerService>();
		services.AddSingleton<IDispatcherService, DispatcherService>();
		services.AddSingleton<IDockingService, DockingService>();
		services.AddSingleton<IFileManagerService, FileManagerService>();
		services.AddSingleton<IFilePickerService, FilePickerService>();
		services.AddSingleton<IGlobalCommands, GlobalCommands>();
		services.AddSingleton<IImageService, ImageService>();
		services.AddSingleton<IMessageBoxService, MessageBoxService>();
		services.AddSingleton<IMouseService, MouseService>();
		services.AddSingleton<IProductInfo, ProductInfo>();
		services.AddSingleton<IProgressService, ProgressService>();
		services.AddSingleton<IRecentFileService, RecentFileService>();
		services.AddSingleton<ITimerService, TimerService>();
		services.AddSingleton<ITrackingInfo, TrackingInfo>();
		services.AddSingleton<ITrackingService, ClientTrackingService>();
		services.AddSingleton(CreateTriggerManager);
		services.AddSingleton<ITriggerService, TriggerService>();
		services.AddSingleton<IUserPromptService, UserPromptService>();
		services.AddSingleton<IWindowService, WindowService>();
		services.AddSingleton(CreateHttpClient);
		services.AddSingleton(CreateWebApiClient);

		services.AddSingleton(CreateRecentDocumentManager);

		// Each of these three registers the ObserveProperty result as a singleton under its own
		// return type, so every consumer shares one observation of that setting.
		services.AddSingleton(a => a.GetRequiredService<IGlobalSettings>().ObserveProperty(s => s.DisplayTimeType));
		services.AddSingleton(a => a.GetRequiredService<IGlobalSettings>().ObserveProperty(s => s.DisplayTimeFormat));
		services.AddSingleton(a => a.GetRequiredService<IGlobalSettings>().ObserveProperty(s => s.DisplayProgrammingLanguage));

		// Transient registration, but every resolution returns the same process-wide
		// WeakReferenceMessenger.Default.
		services.AddTransient<IMessenger>(p => WeakReferenceMessenger.Default);
	}

	private static ILoggerFactory CreateLoggerFactory(IServiceProvider services)
	{
		var loggerSettings = services.GetRequiredService<ILoggerSettings>();

		// The delegate reads SendErrorReports on each call, so a changed setting applies without
		// rebuilding the factory.
		var builder = new LoggerFactoryBuilder
		              {
			              SendErrorReport = ev => loggerSettings.SendErrorReports
		              };
		return builder.CreateLoggerFactory();
	}

	private static ITriggerManager CreateTriggerManager(IServiceProvider services)
	{
		var loggerFactory  = services.GetRequiredService<ILoggerFactory>();
		var loggerSettings = services.GetRequiredService<ILoggerSettings>();
		// A delegate, not the current value, so later changes to SendErrorReports reach the
		// trigger manager.
		return new TriggerManager(loggerFactory, () => loggerSettings.SendErrorReports);
	}

	private static HttpClient CreateHttpClient(IServiceProvider services)
	{
		// Proxy authentication uses the current user's default credentials.
		return new HttpClient(new HttpClientHandler { DefaultProxyCredentials = CredentialCache.DefaultCredentials });
	}

	private static WelvoTecApiClient CreateWebApiClient(IServiceProvider services)
	{
		var baseUrl = "https://api.webservice.example";

		// The anonymous provider adds no authentication to requests.
		var client = new WelvoTecApiClient(new HttpClientRequestAdapter(new AnonymousAuthenticationProvider(), httpClient: services.GetRequiredService<HttpClient>())
		{
			BaseUrl = baseUrl
		});

		return client;
	}

	private static RecentDocumentManager CreateRecentDocumentManager(IServiceProvider services)
	{
		var manager  = new RecentDocumentManager();
		var settings = services.GetRequiredService<CoreSettings>();
		// A blank stored value means no saved list, so the manager stays empty.
		if (!string.IsNullOrWhiteSpace(settings.RecentDocuments))
		{
			manager.Deserialize(settings.RecentDocuments);
		}

		// SettingsSaving is raised before values are written, so every save stores the current
		// list.
		settings.SettingsSaving += (s, e) => settings.RecentDocuments = manager.Serialize();

		return manager;
	}

	/// <summary>
	/// Call after the provider is built; resolving IRecentFileService here creates it if nothing
	/// has yet.
	/// </summary>
	public static void OnInitialized([NotNull] IServiceProvider services)
	{
		ArgumentNullException.ThrowIfNull(services);

		// only at the end we start tracking file changes
		services.GetRequiredService<IRecentFileService>().IsActive = true;
	}
}
