// Stand-in for ActiproSoftware's orderable item.
namespace ActiproSoftware.Text.Utility;

public interface IOrderable
{
    string Key { get; }

    IEnumerable<Ordering> Orderings { get; }
}
