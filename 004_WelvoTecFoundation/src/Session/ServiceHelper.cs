/*
 * Reads and writes a Windows service's environment block, stored as a multi-string of name=value
 * entries under the service's key in HKEY_LOCAL_MACHINE. GetServiceEnvironment parses that block
 * into a dictionary and SetServiceEnvironment writes one back. Both go through
 * OpenServiceRegistryKey, which opens the key for writing. IsPendingStatus marks the transitional
 * service states that callers wait out before acting.
 */
using Microsoft.Win32;
using System.ServiceProcess;

namespace WelvoTec.Foundation.Session;

internal static class ServiceHelper
{
	private const string ServiceEnvironmentValueName = "Environment";

	public static IDictionary<string, string> GetServiceEnvironment(string serviceName)
	{
		ArgumentNullException.ThrowIfNull(serviceName);

		// Names are matched case-insensitively, so when two entries differ only in case the later
		// one wins.
		var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		using (var key = OpenServiceRegistryKey(serviceName))
		{
			if (key.GetValue(ServiceEnvironmentValueName) is string[] environmentVariables)
			{
				foreach (var variable in environmentVariables)
				{
					// Splits at the first '=' only, so "P=a=b" gives name "P" and value "a=b".
					// Entries with no '=' are skipped.
					var separatorIndex = variable.IndexOf('=');
					if (separatorIndex == -1)
						continue;

					var name = variable[..separatorIndex];
					var value = variable[(separatorIndex + 1)..];

					result[name] = value;
				}
			}
		}

		return result;
	}

	public static void SetServiceEnvironment(string serviceName, IDictionary<string, string> environmentVariables)
	{
		ArgumentNullException.ThrowIfNull(serviceName);
		ArgumentNullException.ThrowIfNull(environmentVariables);

		var environment = environmentVariables.Select(i => $"{i.Key}={i.Value}").ToArray();

		using (var key = OpenServiceRegistryKey(serviceName))
		{
			if (environment.Length > 0)
			{
				key.SetValue(ServiceEnvironmentValueName, environment, RegistryValueKind.MultiString);
			}
			else
			{
				// An empty dictionary removes the value instead of writing an empty multi-string.
				// Passing false means a value that is already absent does not throw.
				key.DeleteValue(ServiceEnvironmentValueName, false);
			}
		}
	}

	private static RegistryKey OpenServiceRegistryKey(string serviceName)
	{
		var subKeyName = @"SYSTEM\CurrentControlSet\Services\" + serviceName;
		var key = Registry.LocalMachine.OpenSubKey(subKeyName, true);
		return key ?? throw new InvalidOperationException("Cannot open Windows service registry key '" + (@"HKEY_LOCAL_MACHINE\" + subKeyName) + "'.");
	}

	/// <summary>
	/// Only the four *Pending states count. Stopped, Running and Paused are treated as stable.
	/// </summary>
	public static bool IsPendingStatus(ServiceControllerStatus status) => status is
		ServiceControllerStatus.StartPending or ServiceControllerStatus.ContinuePending or
		ServiceControllerStatus.StopPending or ServiceControllerStatus.PausePending;
}
