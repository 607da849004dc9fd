/*
 * Extends the symbol reader contract with access to a System.Reflection.Metadata reader.
 */
using System.Reflection.Metadata;

namespace WelvoTec.Foundation.Symbols.Portable
{
    internal interface IPortableSymbolReader : ISymbolReader
    {
        MetadataReader MetadataReader { get; }
    }
}
