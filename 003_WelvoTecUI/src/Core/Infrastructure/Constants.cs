namespace WelvoTec.UI.Core.Infrastructure;

/// <summary>
/// Defines application-wide constants used throughout the UI.
/// </summary>
internal static class Constants
{
    /// <summary>
    /// Defines TextBox update debounce delay in ms.
    /// </summary>
    public const int TextBoxDelay = 300;
}
