using System.Configuration;

using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.Executable;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.Executable;

/// <summary>
/// Represents the executable session configuration form settings.
/// </summary>
internal class ExecutableSessionFormSettings : ProcessSessionFormSettings, IExecutableSessionFormSettings
{
	/// <inheritdoc />
	[UserScopedSetting]
	public BindableCollection<string> RecentExecutablePaths => GetOrCreateValue<BindableCollection<string>>(nameof(RecentExecutablePaths));

	/// <inheritdoc />
	[UserScopedSetting]
	public BindableCollection<string> RecentArguments => GetOrCreateValue<BindableCollection<string>>(nameof(RecentArguments));

	/// <inheritdoc />
	[UserScopedSetting]
	public BindableCollection<string> RecentWorkingDirectories => GetOrCreateValue<BindableCollection<string>>(nameof(RecentWorkingDirectories));
}
