/*
 * Immutable record of optional IIS Express launch settings; each value defaults to null, so
 * callers set only the ones they need.
 */
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions.Process.IISExpress;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Process.IISExpress;

internal record IISExpressConfig(
	string? ApplicationAssemblyPath = null,
	string? ApplicationHostConfigPath = null,
	string? SiteName = null,
	string? BrowserUrl = null
) : IIISExpressConfig;
