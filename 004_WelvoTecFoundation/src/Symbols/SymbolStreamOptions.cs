/*
 * Stream option flags; LeaveOpen asks that the stream not be closed with the reader.
 */
namespace WelvoTec.Foundation.Symbols;

[Flags]
public enum SymbolStreamOptions
{
    Default = 0,
    LeaveOpen = 0x1
}
