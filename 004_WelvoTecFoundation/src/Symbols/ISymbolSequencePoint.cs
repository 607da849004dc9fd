/*
 * Maps an IL offset to a source line and column span in a document, with a flag for hidden points.
 */
namespace WelvoTec.Foundation.Symbols;

public interface ISymbolSequencePoint
{
    ISymbolDocument? Document { get; }

    int Offset { get; }

    int StartLine { get; }

    int EndLine { get; }

    int StartColumn { get; }

    int EndColumn { get; }

    bool IsHidden { get; }
}
