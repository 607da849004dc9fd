/*
 * Identifies a symbol document by name, language, hash algorithm and optional hash, and can be
 * compared through IEquatable.
 */
using System;
using System.Collections.Immutable;

namespace WelvoTec.UI.Modules.CodeEditor.Interfaces;

interface ISymbolDocumentIdentity : IEquatable<ISymbolDocumentIdentity>
{
    string Name { get; }
    Guid Language { get; }
    Guid HashAlgorithm { get; }
    ImmutableArray<byte>? Hash { get; }
}
