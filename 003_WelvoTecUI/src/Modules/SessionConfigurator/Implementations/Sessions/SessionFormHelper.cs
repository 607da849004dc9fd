using System;
using System.Collections.Generic;
using WelvoTec.UI.Core.Helpers;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

/// <summary>
/// Provides helper methods for managing input history.
/// </summary>
internal static class SessionFormHelper
{
	/// <summary>
	/// Returns <see langword="null"/> if <paramref name="value"/> is empty
	/// or whitespace. Otherwise, returns <paramref name="value"/>.
	/// </summary>
	/// <param name="value">
	/// The value to inspect.
	/// </param>
	public static string? WhiteSpaceToNull(this string? value)
	{
		if (string.IsNullOrWhiteSpace(value))
		{
			return null;
		}

		return value;
	}

	/// <summary>
	/// Adds a value to a list of recently used values. The most recent
	/// value is placed first. The value is not added if it is empty or
	/// whitespace.
	/// </summary>
	/// <param name="value">
	/// The value to add.
	/// </param>
	/// <param name="recentValues">
	/// The collection containing recently used values.
	/// </param>
	public static void AddRecent(string? value, IList<string> recentValues)
	{
		ArgumentNullException.ThrowIfNull(recentValues);

		// Null, empty and whitespace values are ignored, so the list never gains a blank entry.
		if (string.IsNullOrWhiteSpace(value))
		{
			return;
		}

		// The list is capped at 20 recent values.
		RecentHelper.AddRecent(recentValues, value, 20);
	}
}
