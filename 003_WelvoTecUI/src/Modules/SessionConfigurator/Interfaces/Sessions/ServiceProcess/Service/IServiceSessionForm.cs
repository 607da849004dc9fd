/*
 * Service session form that adds a service selector and nullable arguments with recent values.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.ServiceProcess.Service;

internal interface IServiceSessionForm : IServiceProcessSessionForm
{
  IServiceSelectorModel ServiceSelector { get; }
  string? Arguments { get; set; }
  IReadOnlyList<string> RecentArguments { get; }
}
