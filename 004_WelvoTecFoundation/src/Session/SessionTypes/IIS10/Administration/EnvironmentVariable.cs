/*
 * Typed view of a configuration element: Name and Value read and write its "name" and "value"
 * attributes, and return null for non-string values.
 */
using Microsoft.Web.Administration;

namespace WelvoTec.Foundation.Session.SessionTypes.IIS10.Administration;

internal sealed class EnvironmentVariable : ConfigurationElement
{
	public string? Name
	{
		get => this["name"] as string;
		set => this["name"] = value;
	}

	public string? Value
	{
		get => this["value"] as string;
		set => this["value"] = value;
	}
}
