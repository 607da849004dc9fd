/*
 * Shows the app-starting cursor while any async wait is open, and restores the normal cursor only
 * when the last one is disposed.
 */
using System.Windows.Input;
using WelvoTec.Shared;
using WelvoTec.UI.Core.Services.Interfaces;

namespace WelvoTec.UI.Core.Services.Implementations
{
    /// <summary>
    /// The mouse service.
    /// </summary>
    internal class MouseService : IMouseService
    {
        private int asyncWaitCount;

        /// <inheritdoc/>
        public IDisposable BeginAsyncWaitCursor()
        {
            this.asyncWaitCount++;
            Mouse.OverrideCursor = Cursors.AppStarting;
            return new DisposeAction(() =>
            {
                // Waits nest by counting: with two open, the first dispose leaves 1 and only the
                // second clears the override.
                this.asyncWaitCount--;
                if (this.asyncWaitCount == 0)
                    Mouse.OverrideCursor = null;
            });
        }
    }
}
