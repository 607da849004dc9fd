/*
 * Extends the symbol reader contract by exposing a DiaSymReader unmanaged reader interface.
 */
using Microsoft.DiaSymReader;

namespace WelvoTec.Foundation.Symbols.Windows
{
    internal interface IWindowsSymbolReader : ISymbolReader
    {
        ISymUnmanagedReader5 UnmanagedReader { get; }
    }
}
