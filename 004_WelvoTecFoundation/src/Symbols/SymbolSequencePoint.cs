namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// One sequence point: the IL offset of a method and the source range it maps to.
/// </summary>
public class SymbolSequencePoint : ISymbolSequencePoint
{
    public SymbolSequencePoint(ISymbolDocument? document, int offset, int startLine, int endLine, int startColumn, int endColumn, bool isHidden)
    {
        Document = document;
        Offset = offset;
        StartLine = startLine;
        EndLine = endLine;
        StartColumn = startColumn;
        EndColumn = endColumn;
        IsHidden = isHidden;
    }

    public ISymbolDocument? Document { get; }
    public int Offset { get; }
    public int StartLine { get; }
    public int EndLine { get; }
    public int StartColumn { get; }
    public int EndColumn { get; }
    public bool IsHidden { get; }
}
