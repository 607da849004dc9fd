// Stand-in for ActiproSoftware's UserPromptWindow: shows a UserPromptControl in a modal window.
using System.Windows;

namespace ActiproSoftware.Windows.Controls;

public class UserPromptWindow : Window
{
    public static UserPromptStandardResult ShowDialog(UserPromptControl userPromptControl, string? title = null, Window? owner = null, Action<UserPromptWindow>? prepareWindowHandler = null)
    {
        ArgumentNullException.ThrowIfNull(userPromptControl);
        userPromptControl.Result = UserPromptStandardResult.None;
        var window = new UserPromptWindow
        {
            Title = title ?? string.Empty,
            Owner = owner,
            Content = userPromptControl.CreateLayout(),
            SizeToContent = SizeToContent.WidthAndHeight,
            ResizeMode = ResizeMode.NoResize,
            ShowInTaskbar = owner is null,
            WindowStartupLocation = owner is null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
        };
        prepareWindowHandler?.Invoke(window);
        window.ShowDialog();
        // Closing the window without a button counts as Cancel, or as the only button there is.
        if (userPromptControl.Result == UserPromptStandardResult.None)
        {
            userPromptControl.Result = userPromptControl.StandardButtons.HasFlag(UserPromptStandardButtons.Cancel) || userPromptControl.StandardButtons == UserPromptStandardButtons.None
                ? UserPromptStandardResult.Cancel
                : userPromptControl.StandardButtons == UserPromptStandardButtons.OK ? UserPromptStandardResult.OK : UserPromptStandardResult.None;
        }
        return userPromptControl.Result;
    }
}
