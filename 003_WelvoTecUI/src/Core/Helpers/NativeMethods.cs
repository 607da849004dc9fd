/*
 * Asks Windows, through a call into Kernel32's GetDiskFreeSpaceEx, how many bytes on a directory's
 * volume are free for the calling user. A failed call becomes a Win32Exception carrying the last
 * error code.
 */
using System.Runtime.InteropServices;

namespace WelvoTec.UI.Core.Helpers;

internal static class NativeMethods
{
    public static long GetFreeDiskBytesForUser(string directory)
    {
        ArgumentNullException.ThrowIfNull(directory, nameof(directory));

        // The path is given a trailing separator when it lacks one, e.g. C:\Data becomes C:\Data\,
        // so the path passed on always ends in one.
        if (!Path.EndsInDirectorySeparator(directory))
        {
            directory += Path.DirectorySeparatorChar;
        }

        if (!GetDiskFreeSpaceEx(directory, out ulong freeBytesAvailableToCaller, out _, out _))
        {
            throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error(), "Unable to retrieve free disk space.");
        }

        return (long)freeBytesAvailableToCaller;
    }

    [DllImport("Kernel32.dll", BestFitMapping = false, CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetDiskFreeSpaceEx(string directoryName, out ulong freeBytesAvailableToCaller, out ulong totalNumberOfBytes, out ulong totalNumberOfFreeBytes);
}
