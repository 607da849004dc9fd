namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// The identity a module's debug directory gives its symbol file: Guid and Stamp for portable
/// symbols, Guid and Age for Windows symbols.
/// </summary>
public class SymbolIdentity : ISymbolIdentity
{
    public SymbolIdentity(Guid guid, uint stamp, int age)
    {
        Guid = guid;
        Stamp = stamp;
        Age = age;
    }

    public Guid Guid { get; }
    public uint Stamp { get; }
    public int Age { get; }
}
