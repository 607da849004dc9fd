namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// A symbol file found for a module; for embedded symbols FilePath is the module itself.
/// </summary>
public class SymbolLocation : ISymbolLocation
{
    public SymbolLocation(string filePath, SymbolFormat format)
    {
        FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
        Format = format;
    }

    public string FilePath { get; }
    public SymbolFormat Format { get; }
}
