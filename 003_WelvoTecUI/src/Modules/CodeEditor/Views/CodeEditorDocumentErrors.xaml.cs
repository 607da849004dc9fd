namespace WelvoTec.UI.Modules.CodeEditor.Views;

/// <summary>
/// Interaction logic for CodeEditorDocumentErrors.xaml
/// </summary>
internal partial class CodeEditorDocumentErrors : System.Windows.Controls.UserControl
{
    /// <summary>
    /// Creates the controls declared in the XAML.
    /// </summary>
    public CodeEditorDocumentErrors()
    {
        InitializeComponent();
    }
}
