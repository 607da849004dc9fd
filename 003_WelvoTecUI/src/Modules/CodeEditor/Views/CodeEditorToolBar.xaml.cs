namespace WelvoTec.UI.Modules.CodeEditor.Views;

/// <summary>
/// Interaction logic for CodeEditorToolBar.xaml
/// </summary>
internal partial class CodeEditorToolBar : System.Windows.Controls.ToolBar
{
    /// <summary>
    /// Creates the toolbar items declared in the XAML.
    /// </summary>
    public CodeEditorToolBar()
    {
        InitializeComponent();
    }
}
