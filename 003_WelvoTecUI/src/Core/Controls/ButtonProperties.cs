using CommunityToolkit.Mvvm.Input;

using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WelvoTec.UI.Core.Controls;

/// <summary>
/// Represents the properties of a <see cref="ButtonBase"/> control.
/// </summary>
internal static class ButtonProperties
{
    /// <summary>
    /// Gets a value indicating whether the command is being executed.
    /// </summary>
    public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
        "CommandParameter",
        typeof(object),
        typeof(ButtonProperties),
        new PropertyMetadata(null, CommandParameterChanged));

    /// <summary>
    /// Gets the command parameter.
    /// </summary>
    /// <param name="button">The button to get the command paramete from.</param>
    /// <returns>The command parameter.</returns>
    public static object GetCommandParameter(ButtonBase button)
    {
        ArgumentNullException.ThrowIfNull(button);

        return button.GetValue(CommandParameterProperty);
    }

    /// <summary>
    /// Sets the command parameter.
    /// </summary>
    /// <param name="button">The button to set the command parameter on.</param>
    /// <param name="value">The value to set the command parameter to.</param>
    public static void SetCommandParameter(ButtonBase button, object value)
    {
        ArgumentNullException.ThrowIfNull(button);

        button.SetValue(CommandParameterProperty, value);
    }

    /// <summary>
    /// Called when the command parameter changes.
    /// </summary>
    /// <param name="d">The dependency object.</param>
    /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> object.</param>
    private static void CommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ButtonBase button)
        {
            // The parameter is copied onto the button's own CommandParameter whenever the attached
            // value changes.
            button.CommandParameter = e.NewValue;

            // A relay command does not re-evaluate CanExecute when the parameter changes, so it is
            // told explicitly; other command types are left alone.
            if (button.Command is IRelayCommand command)
                command.NotifyCanExecuteChanged();
        }
    }
}
