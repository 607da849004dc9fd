namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Base of the symbol readers: the dispose pattern, with the format-specific members left to each
/// reader.
/// </summary>
public abstract class SymbolReader : ISymbolReader
{
    public abstract SymbolFormat SymbolFormat { get; }

    public abstract bool Matches(ISymbolIdentity identity);

    public abstract ISymbolMethod? GetMethod(int methodDefinitionToken);

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
    }
}
