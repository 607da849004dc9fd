// Stand-in for ActiproSoftware's classification type.
namespace ActiproSoftware.Text.Implementation;

public class ClassificationType(string key) : IClassificationType
{
    public string Key { get; } = key ?? throw new ArgumentNullException(nameof(key));

    public override string ToString() => Key;
}
