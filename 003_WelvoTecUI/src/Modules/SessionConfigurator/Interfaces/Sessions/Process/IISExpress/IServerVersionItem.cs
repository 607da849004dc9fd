/*
 * One server version entry with a display name, install directory, optional version and bitness.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

internal interface IServerVersionItem
{
  string DisplayName { get; }
  string InstallDirectory { get; }
  Version? Version { get; }
  bool Is64Bit { get; }
}
