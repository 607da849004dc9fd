using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.About.Interfaces;

/// <summary>
/// Defines settings for the about dialog's position and size.
/// </summary>
internal interface IAboutDialogSettings : IDialogSettings;
