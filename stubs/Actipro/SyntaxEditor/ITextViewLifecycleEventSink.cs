// Stand-in for ActiproSoftware's language service told when views attach to and detach from a document of the language.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor;

public interface ITextViewLifecycleEventSink
{
    void NotifyViewAttached(ITextView view);

    void NotifyViewDetached(ITextView view);
}
