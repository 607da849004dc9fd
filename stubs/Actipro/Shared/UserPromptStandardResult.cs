// Stand-in for ActiproSoftware's user prompt result.
namespace ActiproSoftware.Windows.Controls;

public enum UserPromptStandardResult
{
    None,
    OK,
    Yes,
    No,
    Cancel
}
