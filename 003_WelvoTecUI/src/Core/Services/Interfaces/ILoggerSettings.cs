using System.ComponentModel;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Define a service for maintaining logging settings in the UI.
/// </summary>
internal interface ILoggerSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Gets or sets whether error reports should be sent.
    /// </summary>
    bool SendErrorReports { get; set; }
}
