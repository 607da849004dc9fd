using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WelvoTec.UI.Core.Behaviors;

/// <summary>
/// A behavior for binding a <see cref="RoutedCommand"/> to a <see cref="TargetCommand"/>.
/// </summary>
internal class RoutedCommandBinding : Behavior<UIElement>
{
    /// <summary>
    /// Identifies the <see cref="RoutedCommand"/> property.
    /// </summary>
    public static readonly DependencyProperty RoutedCommandProperty =
        DependencyProperty.Register("RoutedCommand", typeof(ICommand), typeof(RoutedCommandBinding),
            new PropertyMetadata(null, RoutedCommandChanged));

    /// <summary>
    /// Identifies the <see cref="TargetCommand"/> property.
    /// </summary>
    public static readonly DependencyProperty TargetCommandProperty =
        DependencyProperty.Register("TargetCommand", typeof(ICommand), typeof(RoutedCommandBinding),
            new PropertyMetadata(null, TargetCommandChanged));

    /// <summary>
    /// Holds the binding only while it is registered on the element. AddCommandBinding throws if
    /// this is already set, so every add must be paired with RemoveCommandBinding.
    /// </summary>
    private CommandBinding? commandBinding;

    /// <summary>
    /// When implemented in a derived class, is called after the behavior is attached.
    /// </summary>
    protected override void OnAttached()
    {
        base.OnAttached();

        // The binding is added before the target handler is hooked, and OnDetaching undoes both in
        // the reverse order.
        AddCommandBinding();
        AddTargetCommandHandler(TargetCommand);
    }

    /// <summary>
    /// When implemented in a derived class, is called when the behavior is being detached.
    /// </summary>
    protected override void OnDetaching()
    {
        RemoveTargetCommandHandler(TargetCommand);
        RemoveCommandBinding();

        base.OnDetaching();
    }

    /// <summary>
    /// Gets or sets the routed command used to hook on of the element.
    /// </summary>
    public ICommand? RoutedCommand
    {
        get => (ICommand?)GetValue(RoutedCommandProperty);
        set => SetValue(RoutedCommandProperty, value);
    }

    /// <summary>
    /// Handles the <see cref="RoutedCommand"/> property changed event.
    /// </summary>
    /// <param name="d">The object sending the event.</param>
    /// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
    private static void RoutedCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        RoutedCommandBinding target = (RoutedCommandBinding)d;

        // Values set before attaching are picked up by OnAttached, so rebinding is only needed
        // once an element exists.
        if (target.AssociatedObject != null) {
            // Rebind command
            target.RemoveCommandBinding();
            // The old binding is removed first because AddCommandBinding throws while one is still
            // held.
            target.AddCommandBinding();
        }
    }

    private void AddCommandBinding()
    {
        if (commandBinding != null) {
            throw new InvalidOperationException("Command binding already added.");
        }

        ICommand? routedCommand = RoutedCommand;
        // A null routed command leaves no binding, so the element handles no command.
        if (routedCommand is not null) {
            commandBinding = new CommandBinding(routedCommand, RoutedCommand_Executed, RoutedCommand_CanExecute);
            AssociatedObject.CommandBindings.Add(commandBinding);
        }
    }

    private void RemoveCommandBinding()
    {
        if (commandBinding != null) {
            AssociatedObject.CommandBindings.Remove(commandBinding);
            commandBinding = null;
        }
    }

    private void RoutedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        TargetCommand?.Execute(e.Parameter);
    }

    private void RoutedCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // With no target command, the routed command reports that it cannot execute.
        e.CanExecute = TargetCommand?.CanExecute(e.Parameter) ?? false;
    }

    /// <summary>
    /// Gets or sets the target command to be hooked on of the routed command.
    /// </summary>
    public ICommand? TargetCommand
    {
        get => (ICommand?)GetValue(TargetCommandProperty);
        set => SetValue(TargetCommandProperty, value);
    }

    /// <summary>
    /// Handles the <see cref="TargetCommand"/> property changed event.
    /// </summary>
    /// <param name="d">The object sending the event.</param>
    /// <param name="e">A <see cref="DependencyPropertyChangedEventArgs"/> that contains the event data.</param>
    private static void TargetCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        RoutedCommandBinding target = (RoutedCommandBinding)d;

        if (target.AssociatedObject != null) {
            // Rebind command
            target.RemoveTargetCommandHandler(e.OldValue as ICommand);
            target.AddTargetCommandHandler(e.NewValue as ICommand);

            // Forces a requery so bound controls pick up the CanExecute state of the new target.
            target.TriggerRoutedCommandRequery();
        }
    }

    private void AddTargetCommandHandler(ICommand? targetCommand)
    {
        if (targetCommand != null) {
            // The subscription is weak, so the target command does not keep this behavior alive.
            WeakEventManager<ICommand, EventArgs>.AddHandler(targetCommand, nameof(ICommand.CanExecuteChanged), TargetCommand_CanExecuteChanged);
        }
    }

    private void RemoveTargetCommandHandler(ICommand? targetCommand)
    {
        if (targetCommand != null) {
            WeakEventManager<ICommand, EventArgs>.RemoveHandler(targetCommand, nameof(ICommand.CanExecuteChanged), TargetCommand_CanExecuteChanged);
        }
    }

    private void TargetCommand_CanExecuteChanged(object? sender, EventArgs e)
    {
        TriggerRoutedCommandRequery();
    }

    private void TriggerRoutedCommandRequery()
    {
        // The requery is global through CommandManager, and it is skipped when no routed command
        // is bound.
        if (RoutedCommand != null) {
            // We need to call "RaiseCanExecuteChanged" on the routed command, but that is protected.
            // Fortunately, "RaiseCanExecuteChanged" just calls "CommandManager.InvalidateRequerySuggested".
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
