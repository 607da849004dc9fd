using System.Diagnostics.CodeAnalysis;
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
}
