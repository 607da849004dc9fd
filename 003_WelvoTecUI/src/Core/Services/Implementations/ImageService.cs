using System.Windows.Media;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Provides methods for accessing images.
    /// </summary>
    internal class ImageService : IImageService
    {
        private readonly IApplication application;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageService"/> class.
        /// </summary>
        /// <param name="application">The application.</param>
        /// <exception cref="ArgumentNullException"><paramref name="application"/> is <see langword="null"/>.</exception>
        public ImageService(IApplication application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
        }

        /// <inheritdoc/>
        public ImageSource? GetImage(object resourceKey)
        {
            ArgumentNullException.ThrowIfNull(resourceKey, nameof(resourceKey));

            // Lookup goes through the application resources, so the image follows whichever theme
            // dictionaries are currently merged.
            if (this.application.TryFindResource(resourceKey, out ImageSource? image))
                return image;

            // A missing key or a resource that is not an ImageSource yields null rather than an
            // exception, so callers must accept no image.
            return null;
        }
    }
}
