/*
 * Protobuf-serialized assembly hash algorithm identifiers; the attributes keep the schema's wire
 * names. The numbers equal those of the .NET AssemblyHashAlgorithm enum, so a value converts by a
 * plain numeric cast.
 */
namespace WelvoTec.Foundation.Data.Metadata.Serialization;

internal enum AssemblyHashAlgorithm
{
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_NONE")]
    None = 0,
    /// <summary>
    /// 32771 is 0x8003; SHA1 follows at 0x8004, and the SHA-2 family sits at 0x800C to 0x800E.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_MD5")]
    Md5 = 32771,
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_SHA1")]
    Sha1 = 32772,
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_SHA256")]
    Sha256 = 32780,
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_SHA384")]
    Sha384 = 32781,
    [Google.Protobuf.Reflection.OriginalName("ASSEMBLY_HASH_ALGORITHM_SHA512")]
    Sha512 = 32782,
}
