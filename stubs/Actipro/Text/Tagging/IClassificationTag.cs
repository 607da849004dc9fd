// Stand-in for ActiproSoftware's classification tag.
namespace ActiproSoftware.Text.Tagging;

public interface IClassificationTag : ITag
{
    IClassificationType ClassificationType { get; }
}
