// Stand-in for ActiproSoftware's user prompt standard buttons.
namespace ActiproSoftware.Windows.Controls;

[Flags]
public enum UserPromptStandardButtons
{
    None = 0,
    OK = 1,
    Yes = 2,
    No = 4,
    Cancel = 8
}
