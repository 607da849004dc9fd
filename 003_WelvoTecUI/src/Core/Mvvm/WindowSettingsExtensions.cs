/*
 * Copies a window's placement into settings on save and back onto the window on restore.
 */
using System.Windows;

namespace WelvoTec.UI.Core.Mvvm;

internal static class WindowSettingsExtensions
{
    public static void Save(this IWindowSettings settings, Window window)
    {
        ArgumentNullException.ThrowIfNull(settings);
        ArgumentNullException.ThrowIfNull(window);

        // RestoreBounds holds the normal-state bounds even when maximized or minimized, so the
        // saved size is not the maximized size; empty bounds keep the old values.
        var restoreBounds = window.RestoreBounds;
        if (restoreBounds != Rect.Empty)
        {
            settings.Left = restoreBounds.Left;
            settings.Top = restoreBounds.Top;
            settings.Width = restoreBounds.Width;
            settings.Height = restoreBounds.Height;
        }

        // State is saved even when bounds are empty.
        settings.WindowState = window.WindowState;
    }

    public static void Restore(this IWindowSettings settings, Window window)
    {
        ArgumentNullException.ThrowIfNull(settings);
        ArgumentNullException.ThrowIfNull(window);

        // Infinite stored values are skipped, leaving the window's own values in place.
        if (!double.IsInfinity(settings.Left))
            window.Left = settings.Left;
        if (!double.IsInfinity(settings.Top))
            window.Top = settings.Top;
        if (!double.IsInfinity(settings.Width))
            window.Width = settings.Width;
        if (!double.IsInfinity(settings.Height))
            window.Height = settings.Height;

        window.WindowState = settings.WindowState;
    }
}
