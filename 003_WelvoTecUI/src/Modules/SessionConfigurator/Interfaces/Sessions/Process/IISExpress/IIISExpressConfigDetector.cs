/*
 * Produces an IIS Express config from an assembly path. The three overloads take either the path
 * alone, the path with a host config path, or both of those plus a site name. Each overload also
 * takes a cancellation token.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IIISExpressConfigDetector
{
  IIISExpressConfig Detect(string applicationAssemblyPath, CancellationToken cancellationToken);
  IIISExpressConfig Detect(string applicationAssemblyPath, string applicationHostConfigPath, CancellationToken cancellationToken);
  IIISExpressConfig Detect(string applicationAssemblyPath, string applicationHostConfigPath, string siteName, CancellationToken cancellationToken);
}
