using ActiproSoftware.Windows.Controls;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// Shows user prompts.
    /// </summary>
    internal class UserPromptService : IUserPromptService
    {
        private readonly IWindowService windowService;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPromptService"/> class.
        /// </summary>
        /// <param name="windowService">The window service.</param>
        /// <exception cref="ArgumentNullException"><paramref name="windowService"/> is <see langword="null"/>.</exception>
        public UserPromptService(IWindowService windowService)
        {
            this.windowService = windowService ?? throw new ArgumentNullException(nameof(windowService));
        }

        /// <inheritdoc/>
        public async Task<UserPromptStandardResult> ShowUserPromptAsync(UserPromptControl userPromptControl)
        {
            ArgumentNullException.ThrowIfNull(userPromptControl, nameof(userPromptControl));
            // Like message boxes, the prompt waits for the window lock and is owned by the topmost
            // open window.
            return await this.windowService.ShowPromptAsync(owner =>
                UserPromptWindow.ShowDialog(userPromptControl, Strings.DefaultMessageBoxCaption, owner)
            );
        }
    }
}
