/*
 * Disposable reader over one symbol file: its format, an identity check, and method lookup by
 * token.
 */
using System;

namespace WelvoTec.Foundation.Symbols;

public interface ISymbolReader : IDisposable
{
    SymbolFormat SymbolFormat { get; }

    bool Matches(ISymbolIdentity identity);

    ISymbolMethod? GetMethod(int methodDefinitionToken);
}
