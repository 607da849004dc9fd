// Stand-in for ActiproSoftware's ordering: place an item before or after the item with Key.
namespace ActiproSoftware.Text.Utility;

public record Ordering(string Key, OrderPlacement Placement);
