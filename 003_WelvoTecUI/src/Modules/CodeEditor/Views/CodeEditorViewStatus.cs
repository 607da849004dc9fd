namespace WelvoTec.UI.Modules.CodeEditor.Views;

/// <summary>
/// Identifies the type of content displayed within the code editor.
/// </summary>
enum CodeEditorViewStatus
{
    /// <summary>
    /// Errors is shown when loading failed and there is no document to display.
    /// </summary>
    Empty,
    Document,
    Loading,
    Errors
}
