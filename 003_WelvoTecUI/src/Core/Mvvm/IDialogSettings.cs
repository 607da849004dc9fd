namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines settings for a dialog window's position and size.
/// </summary>
internal interface IDialogSettings : IWindowSettings;
