// Stand-in for ActiproSoftware's reason of an AutoCompleteBox change.
namespace ActiproSoftware.Windows.Controls.Editors;

public enum AutoCompleteBoxChangeReason
{
    Text,
    Chosen,
    Submitted
}
