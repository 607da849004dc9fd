using System.Diagnostics.CodeAnalysis;
using System.Windows.Threading;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace WelvoTec.UI.Core.Services.Interfaces;

internal static class ApplicationExtensions
{
	/// <summary>
	/// Reports false both when the key is missing and when the resource is not a T.
	/// </summary>
	public static bool TryFindResource<T>([NotNull] this IApplication application, object resourceKey, [MaybeNullWhen(false)] out T? resource)
	{
		ArgumentNullException.ThrowIfNull(application);
		ArgumentNullException.ThrowIfNull(resourceKey);

		// The type check stops a resource of the wrong type from being returned as a hit.
		if (application.TryFindResource(resourceKey) is T result)
		{
			resource = result;
			return true;
		}

		resource = default;
		return false;
	}

	/// <summary>
	/// Completes once the UI thread has worked off everything queued above application-idle
	/// priority (such as a window's first layout and render); cancelling withdraws the wait.
	/// </summary>
	public static async Task RunWhenIdleAsync([NotNull] this IApplication application, CancellationToken cancellationToken = default)
	{
		ArgumentNullException.ThrowIfNull(application);

		await application.Dispatcher.InvokeAsync(static () => { }, DispatcherPriority.ApplicationIdle, cancellationToken);
	}
}
