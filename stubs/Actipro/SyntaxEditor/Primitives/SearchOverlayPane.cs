// Stand-in for ActiproSoftware's find/replace overlay pane: a find box over the editor; Enter
// selects the next match of the text (the stand-in replaces nothing).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives;

public class SearchOverlayPane : DockPanel
{
    private readonly TextBox findTextBox = new() { MinWidth = 150 };

    public SearchOverlayPane(SyntaxEditor syntaxEditor)
    {
        SyntaxEditor = syntaxEditor ?? throw new ArgumentNullException(nameof(syntaxEditor));
        var close = new Button { Content = "\u00D7", Focusable = false };
        close.Click += (s, e) => SyntaxEditor.CloseSearchOverlayPane();
        SetDock(close, Dock.Right);
        Children.Add(close);
        Children.Add(findTextBox);
        findTextBox.KeyDown += FindTextBox_KeyDown;
    }

    public SyntaxEditor SyntaxEditor { get; }

    /// <summary>Kept for markup; the stand-in has no replace part.</summary>
    public bool IsReplaceVisible { get; set; }

    /// <summary>Kept for markup; the stand-in has no replace part.</summary>
    public bool CanToggleReplace { get; set; }

    public void FocusFindText() => findTextBox.Focus();

    private void FindTextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            SyntaxEditor.FindNext(findTextBox.Text);
            e.Handled = true;
        }
        else if (e.Key == Key.Escape)
        {
            SyntaxEditor.CloseSearchOverlayPane();
            e.Handled = true;
        }
    }
}
