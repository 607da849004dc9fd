using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.Shell.Interfaces;

/// <summary>
/// Position and size of the main window.
/// </summary>
internal interface IShellWindowSettings : IWindowSettings;
