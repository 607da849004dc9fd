using System.Threading.Tasks;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a mechanism for using OwnerWindow type message boxes. 
/// </summary>
internal interface IMessageBoxService
{
    /// <summary>
    /// Asynchronously displays a message box that has message box button and icon you specify.
    /// </summary>
    Task<System.Windows.MessageBoxResult> ShowMessageBoxAsync(string text, System.Windows.MessageBoxButton button, System.Windows.MessageBoxImage icon, System.Windows.MessageBoxResult defaultResult);
}
