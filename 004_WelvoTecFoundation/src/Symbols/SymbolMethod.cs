namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Base of the methods that the symbol readers return.
/// </summary>
public abstract class SymbolMethod : ISymbolMethod
{
    public abstract int MethodDefinitionToken { get; }

    public abstract IEnumerable<ISymbolSequencePoint> GetSequencePoints();
}
