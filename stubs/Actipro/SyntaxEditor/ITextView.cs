// Stand-in for ActiproSoftware's text view.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface ITextView
{
    event EventHandler<TextViewTextAreaLayoutEventArgs>? TextAreaLayout;

    SyntaxEditor SyntaxEditor { get; }
}
