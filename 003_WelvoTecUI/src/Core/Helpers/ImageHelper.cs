/*
 * Turns Win32 icon handles into WPF bitmap sources, including the shell icon for a file path.
 * GetShellFileIcon asks SHGetFileInfo for an icon, converts it, and destroys the returned handle
 * in finally, whether the conversion succeeded or not.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using Windows.Win32;
using Windows.Win32.UI.Shell;
using Windows.Win32.UI.WindowsAndMessaging;

namespace WelvoTec.UI.Core.Helpers;

internal static class ImageHelper
{
    public static BitmapSource CreateIconBitmapSource(HICON iconHandle)
    {
        if (iconHandle.IsNull)
            throw new ArgumentException("Icon handle is invalid.", nameof(iconHandle));

        // Icon.FromHandle does not take ownership, so disposing this wrapper leaves destroying the
        // handle to the caller.
        using var icon = Icon.FromHandle(iconHandle);

        return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, new Int32Rect(0, 0, icon.Width, icon.Height), BitmapSizeOptions.FromEmptyOptions());
    }

    public static BitmapSource? GetShellFileIcon(string fileName, ShellFileIconType iconType)
    {
        ArgumentNullException.ThrowIfNull(fileName);

        var info = new SHFILEINFOW();
        // The caller's icon-type flags are OR-ed onto SHGFI_ICON so that the call is asked to fill
        // hIcon.
        SHGFI_FLAGS iconFlags = (SHGFI_FLAGS)((uint)SHGFI_FLAGS.SHGFI_ICON | (uint)iconType);
        try
        {
            // A zero return or a null hIcon yields null, and finally still runs, with
            // DestroyIconSafely skipping a null handle.
            if (PInvoke.SHGetFileInfo(fileName, 0, ref info, iconFlags) == 0 || info.hIcon.IsNull)
                return null;

            return CreateIconBitmapSource(info.hIcon);
        }
        finally
        {
            DestroyIconSafely(info.hIcon);
        }
    }

    /// <summary>
    /// A null handle is ignored, and a failed DestroyIcon raises a Win32Exception.
    /// </summary>
    public static void DestroyIconSafely(HICON iconHandle)
    {
        if (iconHandle.IsNull)
            return;

        if (!PInvoke.DestroyIcon(iconHandle))
            throw new Win32Exception();
    }
}
