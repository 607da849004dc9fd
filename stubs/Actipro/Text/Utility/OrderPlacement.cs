// Stand-in for ActiproSoftware's order placement.
namespace ActiproSoftware.Text.Utility;

public enum OrderPlacement
{
    Before,
    After
}
