using System.Configuration;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using Microsoft.Extensions.Logging;
using WelvoTec.Shared;

namespace WelvoTec.UI.Core.Settings;

/// <summary>
/// Represents a set of application settings.
/// </summary>
[UsedImplicitly(ImplicitUseKindFlags.Assign, ImplicitUseTargetFlags.WithMembers)]
internal abstract class ApplicationSettings : ApplicationSettingsBase
{
	/// <summary>
	/// A named system mutex, so every running instance of the app shares the lock, not only threads
	/// of this process.
	/// </summary>
	private static readonly Mutex mutex = new(false, "WelvoTecUISettings");
	/// <summary>
	/// A set, so registering the same settings instance twice still saves it only once.
	/// </summary>
	private static readonly HashSet<ApplicationSettings> registeredSettings = [];

	/// <summary>
	/// Locks the application settings.
	/// </summary>
	/// <returns>An object that can be disposed to remove the lock.</returns>
	/// <exception cref="TimeoutException">The lock could not be created.</exception>
	public static IDisposable Lock()
	{
		// Waits up to ten seconds before giving up; the caller must dispose the result on the same
		// thread, since a mutex is owned by the thread that acquired it.
		if (!mutex.WaitOne(10000))
		{
			throw new TimeoutException("The settings mutex could not be acquired.");
		}

		return new DisposeAction(mutex.ReleaseMutex);
	}

	/// <summary>
	/// Registers the specified <paramref name="settings"/> so that they can be saved all at once.
	/// </summary>
	/// <param name="settings">The settings.</param>
	public static void Register(ApplicationSettings settings)
	{
		ArgumentNullException.ThrowIfNull(settings);

		registeredSettings.Add(settings);
	}

	/// <summary>
	/// Saves all registered settings.
	/// </summary>
	/// <param name="logger">The optional logger.</param>
	public static void SaveAll(ILogger? logger = null)
	{
		// Saving under the shared lock keeps another instance from writing the user settings file
		// at the same time.
		using (Lock())
		{
			foreach (var settings in registeredSettings)
			{
				try
				{
					// Each save is caught on its own so one failing settings type does not stop
					// the rest from being saved.
					settings.Save();
				}
				catch (Exception ex)
				{
					logger?.LogError(ex, "Failed to save settings {SettingsType}.", settings.GetType().AssemblyQualifiedName);
				}
			}
		}
	}

	/// <summary>
	/// Whether a settings file upgrade was performed successfully.
	/// </summary>
	[UserScopedSetting]
	[DefaultSettingValue("False")]
	public bool IsUpgraded
	{
		get => (bool)this[nameof(IsUpgraded)];
		// Private so only Upgrade sets it; it is saved with the other user settings and stops the
		// upgrade from running again on later starts.
		private set => this[nameof(IsUpgraded)] = value;
	}

	/// <inheritdoc />
	public override void Upgrade()
	{
		base.Upgrade();

		// Set after the base upgrade, so an upgrade that throws leaves the flag false and is tried
		// again next start.
		IsUpgraded = true;
	}

	/// <summary>
	/// If the property value is <c>null</c>, creates a new value and applies it to the property.
	/// </summary>
	/// <typeparam name="T">The type of the object.</typeparam>
	/// <param name="propertyName">The property name.</param>
	/// <returns>The property value.</returns>
	public T GetOrCreateValue<T>([CallerMemberName] string propertyName = "")
		where T : class, new()
	{
		ArgumentNullException.ThrowIfNull(propertyName);

		var value = (T?)this[propertyName];
		if (value is null)
		{
			// Writing the new value back makes later reads return this same instance, so changes
			// to it are saved.
			value               = new();
			this[propertyName] = value;
		}

		return value;
	}
}
