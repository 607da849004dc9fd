/*
 * Portable PDB, embedded portable PDB or Windows PDB, numbered 0 to 2.
 */
namespace WelvoTec.Foundation.Symbols;

public enum SymbolFormat
{
    PortablePdb = 0x0,
    PortableEmbedded = 0x1,
    WindowsPdb = 0x2
}
