/*
 * Two settable flags for warnings about empty or incorrect browser URLs.
 */
namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Shared;

internal interface IWebOptionsSettings
{
  bool WarnOnEmptyBrowserUrl { get; set; }
  bool WarnOnIncorrectBrowserUrl { get; set; }
}
