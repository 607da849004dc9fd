/*
 * Creates a symbol reader for a module by id, or returns null.
 */
using WelvoTec.Foundation.Symbols;

namespace WelvoTec.Foundation.Data.Reading;

public interface ISymbolStoreProvider : IProfilingReader
{
    ISymbolReader? TryCreateSymbolReader(long moduleId);
}
