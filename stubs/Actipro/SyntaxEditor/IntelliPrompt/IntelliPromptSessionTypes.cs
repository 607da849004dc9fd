// Stand-in for ActiproSoftware's IntelliPrompt session types.
namespace ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;

[Flags]
public enum IntelliPromptSessionTypes
{
    None = 0,
    QuickInfo = 1
}
