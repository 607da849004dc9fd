/*
 * Wraps a SyntaxEditor, exposed through SyntaxEditor, with handlers wired in XAML. One handler
 * limits the search overlay to find-only. The other redraws an editor view when one of its margins
 * changes width.
 */
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Windows.Controls.SyntaxEditor.Primitives;
using System.Windows;
using System.Windows.Controls;

namespace WelvoTec.UI.Modules.CodeEditor.Views;

/// <summary>
/// Interaction logic for CodeEditorWithColumnHeaders.xaml
/// </summary>
internal partial class CodeEditorWithColumnHeaders : UserControl
{
    public CodeEditorWithColumnHeaders()
    {
        InitializeComponent();
    }

    private void OverlayPaneOpened(object? sender, OverlayPaneEventArgs e)
    {
        if (e.Pane is SearchOverlayPane searchOverlayPane)
        {
            // Hiding replace alone would let the user toggle it back, so toggling is turned off as
            // well.
            searchOverlayPane.IsReplaceVisible = false;
            searchOverlayPane.CanToggleReplace = false;
        }
    }

    private void Margin_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // Only width changes matter here, because a margin's width moves the text area beside it.
        if (e.WidthChanged)
        {
            if (sender is EditorViewMarginBase margin)
            {
                margin.View.InvalidateRender();
            }
        }
    }

    public SyntaxEditor SyntaxEditor => editor;
}
