/*
 * An attached CommandParameter for MenuItem that copies each new value into the item's own
 * CommandParameter. When the item's command is an IRelayCommand, it also raises CanExecuteChanged,
 * so the item re-checks its enabled state against the new parameter.
 */
using System.Windows;
using System.Windows.Controls;

using CommunityToolkit.Mvvm.Input;

namespace WelvoTec.UI.Core.Controls;

internal static class MenuItemProperties
{
    public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MenuItemProperties), new PropertyMetadata(null, CommandParameterChanged));

    public static object? GetCommandParameter(MenuItem menuItem)
    {
        ArgumentNullException.ThrowIfNull(menuItem);
        return menuItem.GetValue(CommandParameterProperty);
    }

    public static void SetCommandParameter(MenuItem menuItem, object? value)
    {
        ArgumentNullException.ThrowIfNull(menuItem);
        menuItem.SetValue(CommandParameterProperty, value);
    }

    private static void CommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Targets that are not a MenuItem are ignored without error.
        if (d is MenuItem menuItem)
        {
            menuItem.CommandParameter = e.NewValue;
            if (menuItem.Command is IRelayCommand relayCommand)
            {
                // Without this, the item's enabled state would reflect the old parameter until
                // something else prompts a re-check.
                relayCommand.NotifyCanExecuteChanged();
            }
        }
    }
}
