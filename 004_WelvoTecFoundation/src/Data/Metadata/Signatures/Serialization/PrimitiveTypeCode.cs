/*
 * Protobuf-serialized codes for primitive types in signatures, with wire names kept by the
 * attributes. Every nonzero value equals the ECMA-335 ELEMENT_TYPE code of the same type, so a
 * value converts to System.Reflection.Metadata.PrimitiveTypeCode by numeric cast. The gaps, 15 to
 * 21, 23, 26 and 27, belong to element kinds that are not primitives.
 */
namespace WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;

internal enum PrimitiveTypeCode
{
    /// <summary>
    /// Zero is the protobuf default, so an unset field reads as Unspecified rather than Void.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_UNSPECIFIED")]
    Unspecified = 0,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_VOID")]
    Void = 1,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_BOOLEAN")]
    Boolean = 2,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_CHAR")]
    Char = 3,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_S_BYTE")]
    SByte = 4,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_BYTE")]
    Byte = 5,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_INT16")]
    Int16 = 6,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_U_INT16")]
    UInt16 = 7,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_INT32")]
    Int32 = 8,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_U_INT32")]
    UInt32 = 9,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_INT64")]
    Int64 = 10,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_U_INT64")]
    UInt64 = 11,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_SINGLE")]
    Single = 12,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_DOUBLE")]
    Double = 13,
    /// <summary>
    /// Void through String run contiguously from 0x01 to 0x0E.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_STRING")]
    String = 14,
    /// <summary>
    /// 22 is 0x16, the typed-reference element code.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_TYPED_REFERENCE")]
    TypedReference = 22,
    /// <summary>
    /// 24 and 25 are 0x18 and 0x19, the native-sized signed and unsigned integers.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_INT_PTR")]
    IntPtr = 24,
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_U_INT_PTR")]
    UIntPtr = 25,
    /// <summary>
    /// 28 is 0x1C, the object element code.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("PRIMITIVE_TYPE_CODE_OBJECT")]
    Object = 28,
}
