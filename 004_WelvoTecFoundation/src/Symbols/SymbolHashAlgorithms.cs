using System.Security.Cryptography;

namespace WelvoTec.Foundation.Symbols;

/// <summary>
/// Checksum algorithms that symbol documents name for their source files.
/// </summary>
public static class SymbolHashAlgorithms
{
    private static readonly Guid md5 = new("406EA660-64CF-4C82-B6F0-42D48172A799");
    private static readonly Guid sha1 = new("FF1816EC-AA5E-4D10-87F7-6F4963833460");
    private static readonly Guid sha256 = new("8829D00F-11B8-4213-878B-770E8597AC16");

    /// <summary>
    /// Returns null for an algorithm that is not known.
    /// </summary>
    public static HashAlgorithm? CreateHasher(Guid hashAlgorithm)
    {
        if (hashAlgorithm == md5)
            return MD5.Create();
        if (hashAlgorithm == sha1)
            return SHA1.Create();
        if (hashAlgorithm == sha256)
            return SHA256.Create();

        return null;
    }
}
