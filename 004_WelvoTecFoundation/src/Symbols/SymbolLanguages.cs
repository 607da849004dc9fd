namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Language identifiers that symbol documents carry.
/// </summary>
public static class SymbolLanguages
{
    public static readonly Guid CSharp = new("3F5162F8-07C6-11D3-9053-00C04FA302A1");
    public static readonly Guid Basic = new("3A12D0B8-C26C-11D0-B442-00A0244A1DD2");
    public static readonly Guid Cpp = new("3A12D0B7-C26C-11D0-B442-00A0244A1DD2");
}
