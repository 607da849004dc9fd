// Stand-in for ActiproSoftware's Side enumeration (a side of a dock site or control).
namespace ActiproSoftware.Windows.Controls;

public enum Side
{
    Left,
    Top,
    Right,
    Bottom
}
