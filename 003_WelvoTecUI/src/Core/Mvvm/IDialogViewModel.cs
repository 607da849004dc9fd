namespace WelvoTec.UI.Core.Mvvm;

/// <summary>
/// Defines the request to close a dialog.
/// </summary>
internal interface IDialogViewModel : IWindowViewModel
{
    /// <summary>
    /// Gets the window settings associated with the view-model.
    /// </summary>
    new IDialogSettings WindowSettings { get; }

    /// <summary>
    /// Requests the view-model to close with an optional
    /// dialog result.
    /// </summary>
    /// <param name="result">
    /// A nullable <see cref="bool"/> value indicating the result of the dialog.
    /// This value is assigned to the <c>DialogResult</c> property of the view.
    /// Set to <c>true</c> for acceptance, <c>false</c> for rejection, or 
    /// <c>null</c> if no explicit result is required.
    /// </param>
    void Close(bool? result);
}
