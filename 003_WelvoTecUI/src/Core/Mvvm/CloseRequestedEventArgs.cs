namespace WelvoTec.UI.Core.Mvvm
{
    /// <summary>
    /// Provides additional data on a close request.
    /// </summary>
    internal class CloseRequestedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CloseRequestedEventArgs"/> class.
        /// </summary>
        /// <param name="result">The dialog result. If <see langword="null"/>, then the closing was not initiated by a dialog.</param>
        public CloseRequestedEventArgs(bool? result)
        {
            // A null result means the close was not started by a dialog.
            this.Result = result;
        }

        /// <summary>
        /// Gets the dialog result.
        /// </summary>
        public bool? Result { get; }
    }
}
