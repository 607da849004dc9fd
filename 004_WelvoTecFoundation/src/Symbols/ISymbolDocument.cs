/*
 * A source document in symbols: its name, language and hash-algorithm GUIDs, an optional hash, its
 * methods and optional embedded source bytes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace WelvoTec.Foundation.Symbols;

public interface ISymbolDocument
{
    string Name { get; }

    Guid Language { get; }

    Guid HashAlgorithm { get; }

    ImmutableArray<byte>? Hash { get; }

    IEnumerable<ISymbolMethod> GetMethods();

    byte[]? GetEmbeddedSource();
}
