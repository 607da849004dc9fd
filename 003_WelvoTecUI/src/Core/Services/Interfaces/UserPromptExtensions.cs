/*
 * Shows a standard prompt with a "do not show again" check box and reports the opt-out through a
 * caller-supplied callback.
 */
using ActiproSoftware.Windows.Controls;
using JetBrains.Annotations;

namespace WelvoTec.UI.Core.Services.Interfaces;

internal static class UserPromptExtensions
{
	public static async Task<UserPromptStandardResult> ShowUserPromptAsync(
		[NotNull] this IUserPromptService userPromptService,
		string text,
		UserPromptStandardButtons buttons,
		UserPromptStandardImage image,
		[NotNull] Action<UserPromptStandardResult> deactivate
	)
	{
		ArgumentNullException.ThrowIfNull(userPromptService);
		ArgumentNullException.ThrowIfNull(text);
		ArgumentNullException.ThrowIfNull(deactivate);

		var prompt = UserPromptBuilder.Configure()
		                              .WithContent(text)
		                              .WithStandardButtons(buttons)
		                              .WithStatusImage(image)
		                              .WithCheckBox(Strings.DoNotShowThisAgain)
		                              .BuildWithoutShowing();
		var result = await userPromptService.ShowUserPromptAsync(prompt);
		// The callback runs only when the box is checked and the prompt is not cancelled; for
		// example, checked with Yes calls deactivate(Yes), while checked with Cancel calls
		// nothing.
		if (prompt.IsChecked && result != UserPromptStandardResult.Cancel)
		{
			deactivate(result);
		}

		return result;
	}
}
