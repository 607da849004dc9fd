// Stand-in for ActiproSoftware's IntelliPrompt session (a popup tied to a view).
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

public interface IIntelliPromptSession
{
    IntelliPromptSessionTypes SessionType { get; }

    void Close(bool cancelled);
}
