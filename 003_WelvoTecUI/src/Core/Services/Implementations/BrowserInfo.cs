/*
 * Holds an immutable description of one browser: its names, optional icons and the command used to
 * open it.
 */
using System.Windows.Media.Imaging;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations;

internal class BrowserInfo : IBrowserInfo
{
	/// <summary>
	/// The canonical name, display name and open command reject null; either icon may be null.
	/// </summary>
	public BrowserInfo(string canonicalName, string displayName, BitmapSource smallIcon, BitmapSource largeIcon, string openCommand)
	{
		CanonicalName = canonicalName ?? throw new ArgumentNullException(nameof(canonicalName));
		DisplayName   = displayName ?? throw new ArgumentNullException(nameof(displayName));
		SmallIcon     = smallIcon;
		LargeIcon     = largeIcon;
		OpenCommand   = openCommand ?? throw new ArgumentNullException(nameof(openCommand));
	}

	public string CanonicalName { get; }

	public string DisplayName { get; }

	public BitmapSource? SmallIcon { get; }

	public BitmapSource? LargeIcon { get; }

	public string OpenCommand { get; }
}
