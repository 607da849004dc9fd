/*
 * A method's symbol data: its definition token and its sequence points.
 */
using System.Collections.Generic;

namespace WelvoTec.Foundation.Symbols;

public interface ISymbolMethod
{
    int MethodDefinitionToken { get; }

    IEnumerable<ISymbolSequencePoint> GetSequencePoints();
}
