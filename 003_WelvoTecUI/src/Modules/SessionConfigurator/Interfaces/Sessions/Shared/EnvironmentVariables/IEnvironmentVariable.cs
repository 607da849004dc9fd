/*
 * A name and value pair in which either part may be null.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared.EnvironmentVariables;

internal interface IEnvironmentVariable
{
  string? Name { get; }
  string? Value { get; }
}
