/*
 * Registers ApplicationSettings subclasses in dependency injection. Each type gets one instance,
 * built while the named settings mutex is held. The instance receives optional defaults, is
 * upgraded from an earlier settings file once, and is registered for SaveAll before being added as
 * a keyed singleton. The interface overload adds a transient alias that resolves that same
 * instance.
 */
using System.Configuration;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace WelvoTec.UI.Core.Settings;

internal static class SettingsExtensions
{
	public static IServiceCollection AddSettings<TService, TImplementation>(
		[NotNull] this IServiceCollection services,
		TImplementation? defaults = null,
		string? settingsKey = null,
		object? serviceKey = null
	)
		where TService : class
		where TImplementation : ApplicationSettings, TService, new()
	{
		ArgumentNullException.ThrowIfNull(services);

		AddSettings<TImplementation>(services, defaults, settingsKey, serviceKey);

		services.AddKeyedTransient<TService, TImplementation>(serviceKey, (p, k) => p.GetRequiredKeyedService<TImplementation>(k));
		return services;
	}

	public static IServiceCollection AddSettings<TSettings>(
		[NotNull] this IServiceCollection services,
		TSettings? defaults = null,
		string? settingsKey = null,
		object? serviceKey = null
	)
		where TSettings : ApplicationSettings, new()
	{
		ArgumentNullException.ThrowIfNull(services);

		using (ApplicationSettings.Lock())
		{
			var settings = new TSettings { SettingsKey = settingsKey };
			// The synchronized result is the object that is registered and saved.
			var wrapper  = (TSettings)SettingsBase.Synchronized(settings);
			if (defaults is not null)
			{
				ApplyDefaultValues(wrapper, defaults);
			}

			// IsUpgraded is false until Upgrade has succeeded once, so prior-version values are
			// copied in only once per settings file.
			if (!wrapper.IsUpgraded)
			{
				try
				{
					wrapper.Upgrade();
				}
				catch (Exception ex)
				{
					// The provider may not exist yet during registration; the null checks then
					// drop the log entry, and startup continues either way.
					App.Current.Services?.GetService<ILoggerFactory>()
						?.CreateLogger(typeof(SettingsExtensions))
						?.LogError(ex, "Failed to upgrade settings of type {SettingsType} with settings key {SettingsKey}.", wrapper.GetType(), settingsKey);
				}
			}

			ApplicationSettings.Register(wrapper);
			services.AddKeyedSingleton(serviceKey, wrapper);
			return services;
		}
	}

	private static void ApplyDefaultValues(
		[NotNull] ApplicationSettings target,
		[NotNull] ApplicationSettings defaults
	)
	{
		foreach (SettingsProperty property in defaults.Properties)
		{
			if (property is not null)
			{
				// Copies each default's serialized value into the target's DefaultValue, so
				// properties without a stored value fall back to it.
				target.Properties[property.Name]!.DefaultValue = defaults.PropertyValues[property.Name]!.SerializedValue;
			}
		}
	}
}
