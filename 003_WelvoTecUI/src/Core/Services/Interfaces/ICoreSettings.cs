using System.ComponentModel;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Define a service for maintaining core settings used by the application. 
/// </summary>
internal interface ICoreSettings : INotifyPropertyChanged
{
    /// <summary>
    /// Gets or sets the recent documents.
    /// </summary>
    string RecentDocuments { get; set; }
}
