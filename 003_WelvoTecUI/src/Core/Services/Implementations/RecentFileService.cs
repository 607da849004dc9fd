/*
 * Registers opened files with the recent document manager and gives every recent entry the same
 * small image from the image service. The image is applied to all entries on activation and again
 * on each theme change message, and to a new entry when a file is added.
 */
using System.Windows.Media;
using ActiproSoftware.Windows.DocumentManagement;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using WelvoTec.UI.Core.Services.Interfaces;
using WelvoTec.UI.Modules.Theme.Messages;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Manages the list of recent files.
    /// </summary>
    internal class RecentFileService : ObservableRecipient, IRecentFileService, IRecipient<ThemeChangedMessage>
    {
        private readonly IImageService imageService;

        /// <summary>
        /// Initializes a new instance of the <see cref="RecentFileService"/> class.
        /// </summary>
        /// <param name="recentDocumentManager">The recent document manager.</param>
        /// <param name="imageService">The image service.</param>
        /// <exception cref="ArgumentNullException"><paramref name="recentDocumentManager"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="imageService"/> is <see langword="null"/>.</exception>
        public RecentFileService(RecentDocumentManager recentDocumentManager, IImageService imageService)
        {
            this.RecentDocumentManager = recentDocumentManager ?? throw new ArgumentNullException(nameof(recentDocumentManager));
            this.imageService = imageService ?? throw new ArgumentNullException(nameof(imageService));
        }

        /// <inheritdoc/>
        public RecentDocumentManager RecentDocumentManager { get; }
    
        /// <inheritdoc/>
        protected override void OnActivated()
        {
            // The base call registers this object with the messenger, including for the theme
            // change message; without it, Receive is never called.
            base.OnActivated();
            SetDocumentImages(this.RecentDocumentManager.Documents);
        }

        /// <inheritdoc/>
        public void AddFile(string filePath)
        {
            ArgumentNullException.ThrowIfNull(filePath, nameof(filePath));
            // The path is made absolute before the Uri is built, so a relative path resolves
            // against the current directory and the Uri constructor gets a rooted path.
            IDocumentReference document = this.RecentDocumentManager.NotifyDocumentOpened(new Uri(Path.GetFullPath(filePath)));
            SetDocumentImages(document);
        }

        /// <summary>
        /// The params collection lets callers pass a single document as well as a whole sequence.
        /// </summary>
        private void SetDocumentImages(params IEnumerable<IDocumentReference> documents)
        {
            // The image is looked up once per call. When the resource is not found it is null, and
            // each entry's image is set to null.
            ImageSource? image = this.imageService.GetImage("document-time-small");
            foreach (IDocumentReference document in documents)
                document.ImageSourceSmall = image;
        }

        /// <inheritdoc/>
        public void Receive(ThemeChangedMessage message)
        {
            // Looking the image up again after a theme change gives entries whatever the resource
            // lookup now returns.
            SetDocumentImages(this.RecentDocumentManager.Documents);
        }
    }
}
