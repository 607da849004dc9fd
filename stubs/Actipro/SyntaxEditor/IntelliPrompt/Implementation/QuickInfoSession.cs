// Stand-in for ActiproSoftware's quick info session: shows Content in a popup at the pointer.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Text;

namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;

public class QuickInfoSession : IIntelliPromptSession
{
    private Popup? popup;
    private IEditorView? view;

    public object? Context { get; set; }

    public object? Content { get; set; }

    public IntelliPromptSessionTypes SessionType => IntelliPromptSessionTypes.QuickInfo;

    public void Open(IEditorView view, TextRange range)
    {
        ArgumentNullException.ThrowIfNull(view);
        this.view = view;
        popup = new Popup
        {
            Child = new Border { Child = new ContentPresenter { Content = Content }, Background = System.Windows.SystemColors.InfoBrush, BorderBrush = System.Windows.SystemColors.ActiveBorderBrush, BorderThickness = new System.Windows.Thickness(1) },
            Placement = PlacementMode.Mouse,
            PlacementTarget = view.SyntaxEditor,
            StaysOpen = true,
            AllowsTransparency = true
        };
        view.SyntaxEditor.IntelliPrompt.Add(this);
        popup.IsOpen = true;
    }

    public void Close(bool cancelled)
    {
        if (popup is not null)
        {
            popup.IsOpen = false;
            popup = null;
        }
        view?.SyntaxEditor.IntelliPrompt.Remove(this);
        view = null;
    }
}
