// Stand-in for ActiproSoftware's tag: data attached to a range of text.
namespace ActiproSoftware.Text.Tagging;

public interface ITag
{
}
