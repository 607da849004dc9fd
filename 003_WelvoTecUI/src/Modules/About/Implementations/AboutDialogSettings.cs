using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.About.Interfaces;

namespace WelvoTec.UI.Modules.About.Implementations;

/// <summary>
/// Represents settings for an <see cref="AboutViewModel"/>.
/// </summary>
/// <seealso cref="IAboutDialogSettings" />
/// <seealso cref="DialogSettings" />
internal class AboutDialogSettings : DialogSettings, IAboutDialogSettings
{
	/// <summary>
	/// Initializes a new instance of the <see cref="AboutDialogSettings"/> class.
	/// </summary>
	public AboutDialogSettings()
		: base(400, 230)
	{
	}
}
