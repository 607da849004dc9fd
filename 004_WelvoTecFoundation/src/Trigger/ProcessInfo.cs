/*
 * Reads identity and bitness details for Windows processes through Win32 calls. GetProcesses
 * enumerates every process id, then opens each one with limited query rights and reads its image
 * path, version description, main window title and bitness from that handle or id. Processes whose
 * handle can't be opened, such as ones that have exited or deny access, are skipped. The
 * single-process lookups offer a throwing form and a Try form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using WelvoTec.Foundation.Common;
using Windows.Win32;
using Windows.Win32.System.SystemInformation;
using Windows.Win32.System.Threading;

namespace WelvoTec.Foundation.Trigger
{
	internal class ProcessInfo
	{
		private const int ERROR_INSUFFICIENT_BUFFER = 122;

		private const int IMAGE_FILE_MACHINE_UNKNOWN = 0x0;

		/// <summary>
		/// Checked once when the type is first used, so each later bitness query picks a method
		/// without probing Kernel32 again.
		/// </summary>
		private static readonly bool isIsWow64Process2Available = NativeHelper.IsFunctionAvailable("Kernel32", "IsWow64Process2");

		private ProcessInfo(int id, string executableFileName, string executableDescription, string mainWindowTitle, bool is64Bit)
		{
			Id = id;
			ExecutableFileName = executableFileName;
			ExecutableDescription = executableDescription;
			MainWindowTitle = mainWindowTitle;
			Is64Bit = is64Bit;
		}

		public int Id { get; }

		public string ExecutableFileName { get; }

		public string ExecutableDescription { get; }

		public string MainWindowTitle { get; }

		public bool Is64Bit { get; }

		public static ProcessInfo GetProcessById(int processId)
		{
			// The handle is owned and disposed here, so it is closed even when one of the queries
			// throws.
			using (var processHandle = OpenProcess(processId))
			{
				if (processHandle.IsInvalid)
				{
					throw new Win32Exception();
				}

				return CreateProcessInfo(processId, processHandle);
			}
		}

		public static bool TryGetProcessById(int processId, [NotNullWhen(true)] out ProcessInfo? process)
		{
			using (var processHandle = OpenProcess(processId))
			{
				if (processHandle.IsInvalid)
				{
					process = null;
					return false;
				}

				process = CreateProcessInfo(processId, processHandle);
				return true;
			}
		}

		private static SafeProcessHandle OpenProcess(int processId)
		{
			// Limited query rights are enough for the image name and WOW64 queries. A failed open
			// gives a handle that reports IsInvalid rather than throwing.
			return new SafeProcessHandle(PInvoke.OpenProcess(PROCESS_ACCESS_RIGHTS.PROCESS_QUERY_LIMITED_INFORMATION, false, (uint)processId), true);
		}

		private static ProcessInfo CreateProcessInfo(int processId, SafeProcessHandle processHandle)
		{
			// Without an image path there is no file to read version data from, so the description
			// is also left null.
			string? executableFileName = GetExecutableFileName(processHandle);
			return new ProcessInfo(
				processId,
				executableFileName,
				executableFileName != null ? GetExecutableDescription(executableFileName) : null,
				GetMainWindowTitle(processId),
				Is64BitProcess(processHandle));
		}

		public static ProcessInfo[] GetProcesses()
		{
			var processInfos = new List<ProcessInfo>();

			foreach (uint processId in GetProcessIds())
			{
				if (TryGetProcessById((int)processId, out var processInfo))
				{
					processInfos.Add(processInfo);
				}
			}

			return processInfos.ToArray();
		}

		[DllImport("Psapi.dll", SetLastError = true)]
		private static extern bool EnumProcesses([In][Out][MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U4)] uint[] processIds, uint arraySizeBytes,
			[MarshalAs(UnmanagedType.U4)] out uint bytesCopied);

		private static uint[] GetProcessIds()
		{
			// The buffer is sized in bytes as four per uint id.
			uint[] processIds = new uint[5000];

			while (true)
			{
				if (!EnumProcesses(processIds, (uint)(processIds.Length * 4), out uint byteOutCount))
				{
					// call failed, try to get error description
					throw new Win32Exception();
				}

				int resultElementsCount = (int)(byteOutCount / 4);

				// if result array is less than array we passed - that's it process ids
				if (resultElementsCount < processIds.Length)
				{
					return processIds.Take(resultElementsCount).ToArray();
				}

				// otherwise increase array size and call again
				processIds = new uint[processIds.Length * 2];
			}
		}

		private static string? GetExecutableFileName(SafeProcessHandle processHandle)
		{
			char[] fileNameBuffer = new char[1024];

			while (true)
			{
				// Reset on every pass, because the call overwrites it with the number of
				// characters written.
				uint fileNameBufferLength = (uint)fileNameBuffer.Length;

				if (PInvoke.QueryFullProcessImageName(processHandle, PROCESS_NAME_FORMAT.PROCESS_NAME_WIN32, fileNameBuffer.AsSpan(), ref fileNameBufferLength))
				{
					return new string(fileNameBuffer, 0, (int)fileNameBufferLength);
				}
				else if (Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER)
				{
					return null;
				}

				fileNameBuffer = new char[fileNameBuffer.Length * 2];
			}
		}

		private static string? GetMainWindowTitle(int processId)
		{
			try
			{
				// This uses a separate Process object looked up by id, so it can fail if the
				// process has exited since its handle was opened. Any exception then yields null.
				using (var process = Process.GetProcessById(processId))
				{
					string mainWindowTitle = process.MainWindowTitle;
					return string.IsNullOrEmpty(mainWindowTitle) ? null : mainWindowTitle;
				}
			}
			catch
			{
				return null;
			}
		}

		private static string? GetExecutableDescription(string executableFileName)
		{
			try
			{
				var versionInfo = FileVersionInfo.GetVersionInfo(executableFileName);
				// An unreadable file or an empty description both give null.
				return string.IsNullOrEmpty(versionInfo.FileDescription) ? null : versionInfo.FileDescription;
			}
			catch
			{
				return null;
			}
		}

		private static bool Is64BitProcess(SafeProcessHandle processHandle)
		{
			bool isWow64Process;

			if (isIsWow64Process2Available)
			{
				if (!PInvoke.IsWow64Process2(processHandle, out IMAGE_FILE_MACHINE processMachine))
				{
					throw new Win32Exception();
				}

				// IsWow64Process2 reports IMAGE_FILE_MACHINE_UNKNOWN for a process that is not
				// running under WOW64.
				isWow64Process = (ushort)processMachine != IMAGE_FILE_MACHINE_UNKNOWN;
			}
			else
			{
				if (!PInvoke.IsWow64Process(processHandle, out var wow64Process))
				{
					throw new Win32Exception();
				}

				isWow64Process = wow64Process;
			}

			// A WOW64 process is 32-bit on a 64-bit OS, and on a 32-bit OS every process is
			// 32-bit, so the result is true only for a native process on a 64-bit OS.
			return Environment.Is64BitOperatingSystem && !isWow64Process;
		}
	}
}
