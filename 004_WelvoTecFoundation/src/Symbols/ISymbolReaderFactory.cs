/*
 * Creates a symbol reader over a stream; options default to zero.
 */
using System.IO;

namespace WelvoTec.Foundation.Symbols;

public interface ISymbolReaderFactory
{
    ISymbolReader CreateReader(Stream stream, SymbolStreamOptions options = SymbolStreamOptions.Default);
}
