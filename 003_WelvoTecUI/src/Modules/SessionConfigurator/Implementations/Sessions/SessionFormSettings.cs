/*
 * Abstract settings base that stores a form's session options as a user-scoped byte array. Null
 * means nothing has been saved yet.
 */
using System.Configuration;
using WelvoTec.UI.Core.Settings;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

internal abstract class SessionFormSettings : ApplicationSettings, ISessionFormSettings
{
	#region Public properties

	[UserScopedSetting]
	public byte[]? SessionOptions
	{
		get => (byte[]?)this[nameof(SessionOptions)];
		set => this[nameof(SessionOptions)] = value;
	}

	#endregion
}
