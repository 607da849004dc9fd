/*
 * Provides shortcuts over IMessageBoxService.ShowMessageBoxAsync. Each shortcut fixes the button
 * and the icon: OK with Error, Warning or Information, or the caller's own choice. Every call ends
 * in the service's four-argument overload.
 */
using System.Windows;
using FluentValidation.Results;
using JetBrains.Annotations;

namespace WelvoTec.UI.Core.Services.Interfaces;

internal static class MessageBoxExtensions
{
	public static async Task<MessageBoxResult> ShowMessageBoxAsync(
		[NotNull] this IMessageBoxService messageBoxService,
		string text,
		MessageBoxButton button,
		MessageBoxImage icon
	)
	{
		ArgumentNullException.ThrowIfNull(messageBoxService);

		// MessageBoxResult.None is passed as the default result because this overload takes no
		// default from the caller.
		return await messageBoxService.ShowMessageBoxAsync(text, button, icon, MessageBoxResult.None);
	}

	public static async Task ShowErrorAsync([NotNull] this IMessageBoxService messageBoxService, string text)
	{
		ArgumentNullException.ThrowIfNull(messageBoxService);

		await messageBoxService.ShowMessageBoxAsync(text, MessageBoxButton.OK, MessageBoxImage.Error);
	}

	public static async Task ShowErrorAsync([NotNull] this IMessageBoxService messageBoxService, [NotNull] ValidationResult validationResult)
	{
		ArgumentNullException.ThrowIfNull(messageBoxService);
		ArgumentNullException.ThrowIfNull(validationResult);

		// FluentValidation's ValidationResult.ToString joins the error messages with line breaks,
		// so every failure appears in one box.
		await messageBoxService.ShowErrorAsync(validationResult.ToString());
	}

	public static async Task ShowWarningAsync([NotNull] this IMessageBoxService messageBoxService, string text)
	{
		ArgumentNullException.ThrowIfNull(messageBoxService);

		await messageBoxService.ShowMessageBoxAsync(text, MessageBoxButton.OK, MessageBoxImage.Warning);
	}

	public static async Task ShowInfoAsync([NotNull] this IMessageBoxService messageBoxService, string text)
	{
		ArgumentNullException.ThrowIfNull(messageBoxService);

		await messageBoxService.ShowMessageBoxAsync(text, MessageBoxButton.OK, MessageBoxImage.Information);
	}
}
