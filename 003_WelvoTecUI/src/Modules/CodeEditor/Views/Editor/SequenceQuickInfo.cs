using System.Windows.Controls;
namespace WelvoTec.UI.Modules.CodeEditor.Views.Editor;
/// <summary>
/// QuickInfo panel for WelvoTec sequences.
/// </summary>
internal partial class SequenceQuickInfo : UserControl
{
    /// <summary>
    /// Data comes entirely from the DataContext set by SequenceHoverHandler.
    /// </summary>
    public SequenceQuickInfo()
    {
        this.InitializeComponent();
    }
}
