namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a system timer.
/// </summary>
internal interface ITimer
{
    /// <summary>
    /// Gets or sets whether the timer is running.
    /// </summary>
    bool IsEnabled { get; set; }
}
