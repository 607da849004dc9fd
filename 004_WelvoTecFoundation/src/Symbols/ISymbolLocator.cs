/*
 * Finds symbols for a module path, or returns null.
 */
namespace WelvoTec.Foundation.Symbols;

public interface ISymbolLocator
{
    public ISymbolLocation? LocateSymbols(string modulePath);
}
