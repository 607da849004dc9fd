// Stand-in for ActiproSoftware's AutoCompleteBox event arguments.
namespace ActiproSoftware.Windows.Controls.Editors;

public class AutoCompleteBoxEventArgs(string text, AutoCompleteBoxChangeReason reason) : EventArgs
{
    public string Text { get; } = text;

    public AutoCompleteBoxChangeReason Reason { get; } = reason;
}
