namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for recently viewed or accessed files.
/// </summary>
internal interface IRecentFileService
{
    /// <summary>
    /// Adds a file to the recent files list, or move it to the top
    /// if it already exists.
    /// </summary>
    void AddFile(string filePath);

    /// <summary>
    /// Gets or sets whether the service is active. 
    /// </summary>
    bool IsActive { get; set; }
}
