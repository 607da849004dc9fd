/*
 * Holds the fields of an assembly definition row as read-only properties. When a public key is
 * given, it also derives the public key token from that key: the last eight bytes of the key's
 * SHA-1 hash, in reverse order.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using WelvoTec.Shared;

namespace WelvoTec.Foundation.Data.Metadata;

public class AssemblyDefinition : MetadataItem
{  
    public AssemblyDefinition(int token, AssemblyHashAlgorithm hashAlgorithm,
        int majorVersion, int minorVersion, int buildNumber, int revisionNumber,
        AssemblyFlags flags, byte[]? publicKey, string name, string? culture) :
        base(token)
    {
        this.HashAlgorithm = hashAlgorithm;
        this.MajorVersion = majorVersion;
        this.MinorVersion = minorVersion;
        this.BuildNumber = buildNumber;
        this.RevisionNumber = revisionNumber;
        this.Flags = flags;
        // PublicKey and PublicKeyToken are either both set or both left null, depending only on
        // whether a key was passed.
        if (publicKey != null)
        {
            this.PublicKey = publicKey.ToReadOnlyCollection();
            this.PublicKeyToken = CreatePublicKeyToken(publicKey).ToReadOnlyCollection();
        }
        this.Name = name ?? throw new ArgumentNullException(nameof(name));
        this.Culture = culture;
    }

    public AssemblyHashAlgorithm HashAlgorithm { get; }

    public int MajorVersion { get; }
    public int MinorVersion { get; }
    public int BuildNumber { get; }
    public int RevisionNumber { get; }

    public AssemblyFlags Flags { get; }
    public ReadOnlyCollection<byte>? PublicKey { get; }
    public ReadOnlyCollection<byte>? PublicKeyToken { get; }

    public string Name { get; }
    public string? Culture { get; }

    /// <summary>
    /// Hashes the whole key with SHA-1, which yields 20 bytes, and takes the token from the end of
    /// that hash. It runs once per construction.
    /// </summary>
    private static byte[] CreatePublicKeyToken(byte[] publicKey)
    {
        byte[] hash;
        using (var sha1 = SHA1.Create())
        {
            hash = sha1.ComputeHash(publicKey);
        }

        // The last 8 bytes, reversed.
        var token = new byte[8];
        for (var i = 0; i < token.Length; i++)
        {
            // With a 20-byte hash, i = 0 copies hash[19] and i = 7 copies hash[12], so the token
            // holds hash bytes 19 down to 12.
            token[i] = hash[hash.Length - (i + 1)];
        }

        return token;
    }
}
