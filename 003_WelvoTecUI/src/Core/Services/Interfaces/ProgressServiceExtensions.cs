/*
 * Wraps a plain description in a ProgressInfo and returns the service's disposable handle
 * unchanged.
 */
using JetBrains.Annotations;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Core.Services.Interfaces;

internal static class ProgressServiceExtensions
{
	public static IDisposable ShowProgress([NotNull] this IProgressService progressService, string description)
	{
		ArgumentNullException.ThrowIfNull(progressService);
		ArgumentNullException.ThrowIfNull(description);

		return progressService.ShowProgress(new ProgressInfo(description));
	}
}
