// Stand-in for ActiproSoftware's string filter capture: the part of a string that a filter matched.
namespace ActiproSoftware.Windows.Data.Filtering;

public readonly record struct StringFilterCapture(int Index, int Length);
