using System.Windows;
using ActiproSoftware.Windows.Controls;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Shows message boxes.
    /// </summary>
    internal class MessageBoxService : IMessageBoxService
    {
        private readonly IWindowService windowService;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxService"/> class.
        /// </summary>
        /// <param name="windowService">The window service.</param>
        /// <exception cref="ArgumentNullException"><paramref name="windowService"/> is <see langword="null"/>.</exception>
        public MessageBoxService(IWindowService windowService)
        {
            this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
        }

        /// <inheritdoc/>
        public async Task<MessageBoxResult> ShowMessageBoxAsync(string text, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            ArgumentNullException.ThrowIfNull(text, nameof(text));
            // The owner is chosen under the window service lock, so the message box is parented to
            // the topmost open window and never shows while the window stack is being changed.
            return await this.windowService.ShowPromptAsync(owner =>
                ThemedMessageBox.Show(owner, text, Strings.DefaultMessageBoxCaption, button, icon, defaultResult)
            );
        }
    }
}
