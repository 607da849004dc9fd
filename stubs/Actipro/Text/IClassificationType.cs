// Stand-in for ActiproSoftware's classification type (a kind of text that can be highlighted).
namespace ActiproSoftware.Text;

public interface IClassificationType
{
    string Key { get; }
}
