/*
 * Registers the call tree's services with the dependency injection container, then switches its
 * tool controller on once the container is built. ConfigureServices adds settings, a singleton
 * controller and item provider, a factory for call tree data, a keyed menu provider and a
 * transient toolbar view model. The type object of this class serves as the key that ties the grid
 * settings, the controller and the menu provider together. OnInitialized resolves the controller,
 * so it can only run after the provider exists.
 */
using Microsoft.Extensions.DependencyInjection;
using WelvoTec.Foundation.Common;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.CallGrid.Implementations;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.CallTree.Implementations;
using WelvoTec.UI.Modules.CallTree.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;
using WelvoTec.UI.Modules.TreeList.Interfaces;
using CommunityToolkit.Mvvm.Messaging;

namespace WelvoTec.UI.Modules.CallTree;

internal class CallTreeModule : ApplicationModule
{
	/// <summary>
	/// Each call returns the same Type instance, so every registration and lookup that uses this
	/// key matches.
	/// </summary>
	private static object ServiceKey => typeof(CallTreeModule);

	public override void ConfigureServices(IServiceCollection services)
	{
		ArgumentNullException.ThrowIfNull(services, nameof(services));

		services.AddSettings<ICallTreeSettings, CallTreeSettings>();
		// The grid settings are registered under this module's key with the "CallTree" settings
		// key, so they stay apart from unkeyed grid settings.
		services.AddSettings<ICallGridSettings, CallGridSettings>(serviceKey: ServiceKey, settingsKey: "CallTree");

		services.AddSingleton<ICallTreeToolController>(s => new CallTreeToolController(s, ServiceKey));
		services.AddSingleton<ICallTreeItemProvider, CallTreeItemProvider>();
		services.AddSingleton<CallTreeTreeFactory>(provider => new CallTreeTreeFactory(
				(database, threadFilter, timeRange, maxSnapshotId) =>
				{
					// The shared services are resolved each time the delegate runs, not when the
					// factory is registered, and each call builds a new tree from the given
					// database, filter, time range and snapshot limit.
					return new CallTreeTree(database,
						provider.GetRequiredService<IObservable<ProfilerTimeType>>(),
						provider.GetRequiredService<IObservable<ProfilerTimeFormat>>(),
						provider.GetRequiredService<IObservable<ProgrammingLanguage>>(),
						provider.GetRequiredService<ICallGridItemComparerFactory>(),
						provider.GetRequiredService<IDeferService>(),
						provider.GetRequiredService<ICallIconService>(),
						provider.GetRequiredService<ICallStringService>(),
						provider.GetRequiredService<IMessenger>(),
						threadFilter, timeRange, maxSnapshotId);
				}
			)
		);

		services.AddKeyedSingleton<ITreeListItemMenuProvider, CallTreeItemMenuProvider>(ServiceKey);

		// Transient, so each resolution creates a new toolbar view model.
		services.AddTransient<ICallTreeToolBarViewModel, CallTreeToolBarViewModel>();
	}

	public override void OnInitialized(IServiceProvider services)
	{
		ArgumentNullException.ThrowIfNull(services, nameof(services));
		services.GetRequiredService<ICallTreeToolController>().IsActive = true;
	}
}
