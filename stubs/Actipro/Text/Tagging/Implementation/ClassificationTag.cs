// Stand-in for ActiproSoftware's classification tag.
namespace ActiproSoftware.Text.Tagging.Implementation;

public class ClassificationTag(IClassificationType classificationType) : IClassificationTag
{
    public IClassificationType ClassificationType { get; } = classificationType ?? throw new ArgumentNullException(nameof(classificationType));
}
