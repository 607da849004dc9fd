/*
 * Dialog window settings whose default state is fixed at Normal.
 */
using System.Windows;

namespace WelvoTec.UI.Core.Mvvm;

internal abstract class DialogSettings(double defaultWidth, double defaultHeight)
    : WindowSettings(defaultWidth, defaultHeight, WindowState.Normal), IDialogSettings;
