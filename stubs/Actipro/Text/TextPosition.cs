// Stand-in for ActiproSoftware's text position: a zero-based line and character.
namespace ActiproSoftware.Text;

public readonly record struct TextPosition(int Line, int Character)
{
    /// <summary>The one-based line number shown to the user.</summary>
    public int DisplayLine => Line + 1;
}
