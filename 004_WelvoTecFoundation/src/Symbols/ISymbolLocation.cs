/*
 * A located symbol file's path and its SymbolFormat.
 */
namespace WelvoTec.Foundation.Symbols;

public interface ISymbolLocation
{
    string FilePath { get; }

    SymbolFormat Format { get; }
}
