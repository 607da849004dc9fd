using System.Windows.Media;

namespace WelvoTec.UI.Core.Services.Interfaces;

/// <summary>
/// Defines a service for accessing images and other shared resources.
/// </summary>
internal interface IImageService
{
    /// <summary>
    /// Gets the <see cref="ImageSource"/> associated with the specified resource key.
    /// </summary>
    ImageSource GetImage(object resourceKey);
}
