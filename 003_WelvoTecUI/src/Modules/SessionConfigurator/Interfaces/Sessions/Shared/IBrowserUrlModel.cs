/*
 * A browser URL entry: a required URL string and an optional group name.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

internal interface IBrowserUrlModel
{
  string? GroupName { get; }
  string Url { get; }
}
