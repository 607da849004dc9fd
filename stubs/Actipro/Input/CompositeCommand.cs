// Stand-in for ActiproSoftware's CompositeCommand: a command that runs every registered command.
using System.Windows.Input;

namespace ActiproSoftware.Windows.Input;

public class CompositeCommand : ICommand
{
    private readonly List<ICommand> commands = [];

    public event EventHandler? CanExecuteChanged;

    public void RegisterCommand(ICommand command)
    {
        ArgumentNullException.ThrowIfNull(command);
        if (commands.Contains(command))
        {
            return;
        }
        commands.Add(command);
        command.CanExecuteChanged += Command_CanExecuteChanged;
        OnCanExecuteChanged();
    }

    /// <summary>True when at least one command is registered and all registered commands can execute.</summary>
    public bool CanExecute(object? parameter) => commands.Count > 0 && commands.All(c => c.CanExecute(parameter));

    public void Execute(object? parameter)
    {
        foreach (var command in commands.ToList())
        {
            command.Execute(parameter);
        }
    }

    protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

    private void Command_CanExecuteChanged(object? sender, EventArgs e) => OnCanExecuteChanged();
}
