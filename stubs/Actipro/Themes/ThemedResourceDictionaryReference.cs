// Stand-in for ActiproSoftware's reference to a resource dictionary used by some themes.
namespace ActiproSoftware.Windows.Themes;

public class ThemedResourceDictionaryReference
{
    public IList<string?> Themes { get; set; } = [];

    public Uri? LocationUri { get; set; }
}
