using System;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Define a service for observing the UI's product information.
/// </summary>
internal interface IProductInfo
{
    /// <summary>
    /// Gets textual representation of the product title.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Gets the product version.
    /// </summary>
    Version Version { get; }

    /// <summary>
    /// Gets additional build version details.
    /// </summary>
    string? InformationalVersion { get; }

    /// <summary>
    /// Gets the time the product was released.
    /// </summary>
    DateTimeOffset ReleaseTime { get; }
}
