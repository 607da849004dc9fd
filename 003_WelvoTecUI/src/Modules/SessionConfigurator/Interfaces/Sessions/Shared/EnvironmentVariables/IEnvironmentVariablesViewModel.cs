/*
 * Dialog view model for environment variables. LoadEnvironmentVariables takes a sequence of
 * variables, the EnvironmentVariables text is settable, and OK and cancel commands sit beside a
 * nullable Result array.
 */
using System.Windows.Input;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

internal interface IEnvironmentVariablesViewModel : IDialogViewModel
{
  string? EnvironmentVariables { get; set; }
  ICommand OkCommand { get; }
  ICommand CancelCommand { get; }
  IEnvironmentVariable[]? Result { get; }
  void LoadEnvironmentVariables(IEnumerable<IEnvironmentVariable> environmentVariables);
}
