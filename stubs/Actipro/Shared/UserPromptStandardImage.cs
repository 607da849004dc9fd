// Stand-in for ActiproSoftware's user prompt status image.
namespace ActiproSoftware.Windows.Controls;

public enum UserPromptStandardImage
{
    None,
    Question,
    Warning,
    Error
}
