/*
 * Builds a URL from a protocol, an ip:port:host binding string and an optional path. It returns
 * false instead of throwing when a part is missing or invalid.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions.Shared;

internal static class BrowserUrlHelper
{
	public static bool TryCreateUri(string protocol, string bindingInformation, string path, [MaybeNullWhen(false)] out Uri uri)
	{
		uri = null;

		if (string.IsNullOrWhiteSpace(protocol) || string.IsNullOrWhiteSpace(bindingInformation))
		{
			return false;
		}

		var builder = new UriBuilder
		{
			Scheme = protocol.Trim()
		};

		var (ip, port, host) = ParseBindingInformation(bindingInformation);

		// prefer host header over IP address unless it is empty or a wildcard

		if (host.Length > 0)
		{
			builder.Host = host;
		}
		else if (ip.Length == 0 || ip == "*")
		{
			// For example, '*:8080:' yields localhost on port 8080.
			builder.Host = "localhost";
		}
		else
		{
			builder.Host = ip;
		}

		// A binding with fewer than three parts leaves the port empty, so parsing fails here.
		if (!int.TryParse(port, out int intPort))
		{
			return false;
		}

		builder.Port = intPort;

		if (!string.IsNullOrWhiteSpace(path))
		{
			builder.Path = path;
		}

		try
		{
			uri = builder.Uri;
		}
		catch
		{
			return false;
		}

		return true;
	}

	private static (string IP, string Port, string Host) ParseBindingInformation(string bindingInformation)
	{
		string ip = string.Empty;
		string port = string.Empty;
		string host = string.Empty;

		var components = bindingInformation.Split(':');

		if (components.Length == 3)
		{
			ip = components[0];
			port = components[1];
			host = components[2];
		}
		else if (components.Length > 3)
		{
			// IPv6 addresses contain ':'. A host header may also contain ':'.

			int lastIndex = bindingInformation.LastIndexOf(':');
			// For '[::1]:80:site', this finds the colon before '80', so ip is '[::1]', port is
			// '80' and host is 'site'.
			int portIndex = bindingInformation[..lastIndex].LastIndexOf(':');

			ip = bindingInformation[..portIndex];
			port = components[^2];
			host = components[^1];
		}

		return (ip.Trim(), port.Trim(), host.Trim());
	}
}
