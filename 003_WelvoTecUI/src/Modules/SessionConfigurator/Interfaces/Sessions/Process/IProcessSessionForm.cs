/*
 * Base for session forms that start a process, adding a bindable list of environment variables and
 * a command to edit them.
 */
using System.Windows.Input;
using WelvoTec.UI.Core.Collections;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process;

internal interface IProcessSessionForm : ISessionForm
{
  IBindableList<IEnvironmentVariable> EnvironmentVariables { get; }
  ICommand EditEnvironmentVariablesCommand { get; }
}
