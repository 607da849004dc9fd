// Stand-in for ActiproSoftware's range between two text positions.
namespace ActiproSoftware.Text;

public readonly record struct TextPositionRange(TextPosition StartPosition, TextPosition EndPosition)
{
    public TextPositionRange(int startLine, int startCharacter, int endLine, int endCharacter)
        : this(new TextPosition(startLine, startCharacter), new TextPosition(endLine, endCharacter))
    {
    }
}
