/*
 * Finds the trigger executable for a platform. It reads InstallDir from HKLM under the application
 * key, appends the platform folder and the fixed Trigger path, and throws when the value is
 * missing or the platform is unknown.
 */
using System;
using System.IO;
using Microsoft.Win32;
using WelvoTec.Foundation.Common;

namespace WelvoTec.Foundation.Trigger
{
	internal static class TriggerHelper
	{
		public static string GetTriggerExecutablePath(TriggerPlatform platform)
		{
			return GetTriggerExecutablePathFromRegistry(platform);
		}

		private static string GetTriggerExecutablePathFromRegistry(TriggerPlatform platform)
		{
			// The 32-bit registry view is used for X86, and every other value reads the 64-bit
			// view.
			var registryView = platform == TriggerPlatform.X86 ? RegistryView.Registry32 : RegistryView.Registry64;

			using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
			using (var applicationKey = baseKey.OpenSubKey(RegistryHelper.ApplicationKey))
			{
				string? installDir = applicationKey?.GetValue("InstallDir") as string;

				if (string.IsNullOrEmpty(installDir))
				{
					throw new InvalidOperationException("InstallDir registry value missing.");
				}

				// For example, with InstallDir "C:\App" and X64 this returns
				// "C:\App\x64\Trigger\WelvoTec.Trigger.exe".
				return Path.Combine(installDir, GetPlatformDirectory(platform) + @"\Trigger\WelvoTec.Trigger.exe");
			}
		}

		private static string GetPlatformDirectory(TriggerPlatform platform)
		{
			return platform switch
			{
				TriggerPlatform.X86 => "x86",
				TriggerPlatform.X64 => "x64",
				_ => throw new ArgumentException("Invalid trigger platform.", nameof(platform)),
			};
		}
	}
}
