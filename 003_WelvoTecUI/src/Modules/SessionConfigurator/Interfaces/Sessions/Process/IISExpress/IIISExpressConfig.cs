/*
 * IIS Express configuration result; all four values are declared as non-nullable strings.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IIISExpressConfig
{
  string ApplicationAssemblyPath { get; }
  string ApplicationHostConfigPath { get; }
  string SiteName { get; }
  string BrowserUrl { get; }
}
