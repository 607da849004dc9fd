// Stand-in for ActiproSoftware's ThemedMessageBox: shows the plain WPF message box.
using System.Windows;

namespace ActiproSoftware.Windows.Controls;

public static class ThemedMessageBox
{
    public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
        => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);

    public static MessageBoxResult Show(Window? owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult = MessageBoxResult.None)
        => owner is null
            ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult)
            : MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
}
