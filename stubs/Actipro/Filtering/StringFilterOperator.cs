// Stand-in for ActiproSoftware's string filter operators.
namespace ActiproSoftware.Windows.Data.Filtering;

public enum StringFilterOperator
{
    Contains,
    StartsWith,
    EndsWith,
    Equals
}
