/*
 * GUID, stamp and age that ISymbolReader.Matches checks against a symbol file.
 */
using System;

namespace WelvoTec.Foundation.Symbols;

public interface ISymbolIdentity
{
    Guid Guid { get; }

    uint Stamp { get; }

    int Age { get; }
}
