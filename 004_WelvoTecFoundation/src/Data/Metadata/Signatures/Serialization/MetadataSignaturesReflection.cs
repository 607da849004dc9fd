#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace WelvoTec.Foundation.Data.Metadata.Signatures.Serialization;

/// <summary>Holder for reflection information generated from Protobuf/metadata_signatures.proto</summary>
internal static class MetadataSignaturesReflection {
  #region Descriptor
  /// <summary>File descriptor for Protobuf/metadata_signatures.proto</summary>
  public static pbr::FileDescriptor Descriptor {
    // Returns the field with no null check. The static constructor has already run by the time
    // this getter executes, so the field is set. If building the descriptor threw, every access to
    // this class, including this getter, raises TypeInitializationException instead of returning
    // null.
    get { return descriptor; }
  }
  /// <summary>
  /// Written only in the static constructor and never reassigned afterwards, so every caller
  /// observes the same FileDescriptor instance.
  /// </summary>
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// The CLR runs this once, under its own type-initialization lock, so concurrent first callers of
  /// Descriptor cannot build two descriptors. Any exception here leaves the whole class permanently
  /// unusable for the life of the process.
  /// </summary>
  static MetadataSignaturesReflection() {
    // The string pieces are joined before decoding, so they form a single Base64 text, and only
    // the full concatenation has to be valid. Editing, dropping or reordering a piece changes the
    // length or content. The result is either a FormatException from Convert.FromBase64String or
    // bytes that no longer match the table below, and either fault surfaces as a
    // type-initialization failure. The decoded array is a serialized descriptor and must change
    // together with the message classes and the table passed to FromGeneratedCode.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "CiJQcm90b2J1Zi9tZXRhZGF0YV9zaWduYXR1cmVzLnByb3RvEhJucHJvZmls",
          "ZXIucHJvdG9idWYidgoQU2lnbmF0dXJlTWVzc2FnZRIOCgZoZWFkZXIYASAB",
          "KA0SRgoQbWV0aG9kX3NpZ25hdHVyZRgCIAEoCzIqLm5wcm9maWxlci5wcm90",
          "b2J1Zi5NZXRob2RTaWduYXR1cmVNZXNzYWdlSABCCgoIc3ViX3R5cGUi4wEK",
          "Fk1ldGhvZFNpZ25hdHVyZU1lc3NhZ2USHwoXZ2VuZXJpY19wYXJhbWV0ZXJf",
          "Y291bnQYASABKA0SIAoYcmVxdWlyZWRfcGFyYW1ldGVyX2NvdW50GAIgASgN",
          "EkAKC3JldHVybl90eXBlGAMgASgLMisubnByb2ZpbGVyLnByb3RvYnVmLlNp",
          "Z25hdHVyZUVsZW1lbnRNZXNzYWdlEkQKD3BhcmFtZXRlcl90eXBlcxgEIAMo",
          "CzIrLm5wcm9maWxlci5wcm90b2J1Zi5TaWduYXR1cmVFbGVtZW50TWVzc2Fn",
          "ZSL5BgoXU2lnbmF0dXJlRWxlbWVudE1lc3NhZ2USQgoOcHJpbWl0aXZlX3R5",
          "cGUYASABKAsyKC5ucHJvZmlsZXIucHJvdG9idWYuUHJpbWl0aXZlVHlwZU1l",
          "c3NhZ2VIABI+Cgxwb2ludGVyX3R5cGUYAiABKAsyJi5ucHJvZmlsZXIucHJv",
          "dG9idWYuUG9pbnRlclR5cGVNZXNzYWdlSAASRwoRYnlfcmVmZXJlbmNlX3R5",
          "cGUYAyABKAsyKi5ucHJvZmlsZXIucHJvdG9idWYuQnlSZWZlcmVuY2VUeXBl",
          "TWVzc2FnZUgAEjoKCnZhbHVlX3R5cGUYBCABKAsyJC5ucHJvZmlsZXIucHJv",
          "dG9idWYuVmFsdWVUeXBlTWVzc2FnZUgAEjoKCmNsYXNzX3R5cGUYBSABKAsy",
          "JC5ucHJvZmlsZXIucHJvdG9idWYuQ2xhc3NUeXBlTWVzc2FnZUgAElEKFmdl",
          "bmVyaWNfdHlwZV9wYXJhbWV0ZXIYBiABKAsyLy5ucHJvZmlsZXIucHJvdG9i",
          "dWYuR2VuZXJpY1R5cGVQYXJhbWV0ZXJNZXNzYWdlSAASVQoYZ2VuZXJpY19t",
          "ZXRob2RfcGFyYW1ldGVyGAcgASgLMjEubnByb2ZpbGVyLnByb3RvYnVmLkdl",
          "bmVyaWNNZXRob2RQYXJhbWV0ZXJNZXNzYWdlSAASOgoKYXJyYXlfdHlwZRgI",
          "IAEoCzIkLm5wcm9maWxlci5wcm90b2J1Zi5BcnJheVR5cGVNZXNzYWdlSAAS",
          "TwoVZ2VuZXJpY190eXBlX2luc3RhbmNlGAkgASgLMi4ubnByb2ZpbGVyLnBy",
          "b3RvYnVmLkdlbmVyaWNUeXBlSW5zdGFuY2VNZXNzYWdlSAASTwoVZnVuY3Rp",
          "b25fcG9pbnRlcl90eXBlGAogASgLMi4ubnByb2ZpbGVyLnByb3RvYnVmLkZ1",
          "bmN0aW9uUG9pbnRlclR5cGVNZXNzYWdlSAASPwoNc3pfYXJyYXlfdHlwZRgL",
          "IAEoCzImLm5wcm9maWxlci5wcm90b2J1Zi5TekFycmF5VHlwZU1lc3NhZ2VI",
          "ABJECg9jdXN0b21fbW9kaWZpZXIYDCABKAsyKS5ucHJvZmlsZXIucHJvdG9i",
          "dWYuQ3VzdG9tTW9kaWZpZXJNZXNzYWdlSABCCgoIc3ViX3R5cGUiUAoUUHJp",
          "bWl0aXZlVHlwZU1lc3NhZ2USOAoJdHlwZV9jb2RlGAEgASgOMiUubnByb2Zp",
          "bGVyLnByb3RvYnVmLlByaW1pdGl2ZVR5cGVDb2RlIk8KElBvaW50ZXJUeXBl",
          "TWVzc2FnZRI5CgR0eXBlGAEgASgLMisubnByb2ZpbGVyLnByb3RvYnVmLlNp",
          "Z25hdHVyZUVsZW1lbnRNZXNzYWdlIlMKFkJ5UmVmZXJlbmNlVHlwZU1lc3Nh",
          "Z2USOQoEdHlwZRgBIAEoCzIrLm5wcm9maWxlci5wcm90b2J1Zi5TaWduYXR1",
          "cmVFbGVtZW50TWVzc2FnZSImChBWYWx1ZVR5cGVNZXNzYWdlEhIKCnR5cGVf",
          "dG9rZW4YASABKAciJgoQQ2xhc3NUeXBlTWVzc2FnZRISCgp0eXBlX3Rva2Vu",
          "GAEgASgHIiwKG0dlbmVyaWNUeXBlUGFyYW1ldGVyTWVzc2FnZRINCgVpbmRl",
          "eBgBIAEoDSIuCh1HZW5lcmljTWV0aG9kUGFyYW1ldGVyTWVzc2FnZRINCgVp",
          "bmRleBgBIAEoDSKIAQoQQXJyYXlUeXBlTWVzc2FnZRJBCgxlbGVtZW50X3R5",
          "cGUYASABKAsyKy5ucHJvZmlsZXIucHJvdG9idWYuU2lnbmF0dXJlRWxlbWVu",
          "dE1lc3NhZ2USDAoEcmFuaxgCIAEoDRINCgVzaXplcxgDIAMoDRIUCgxsb3dl",
          "cl9ib3VuZHMYBCADKBEipAEKGkdlbmVyaWNUeXBlSW5zdGFuY2VNZXNzYWdl",
          "EkEKDGdlbmVyaWNfdHlwZRgBIAEoCzIrLm5wcm9maWxlci5wcm90b2J1Zi5T",
          "aWduYXR1cmVFbGVtZW50TWVzc2FnZRJDCg50eXBlX2FyZ3VtZW50cxgCIAMo",
          "CzIrLm5wcm9maWxlci5wcm90b2J1Zi5TaWduYXR1cmVFbGVtZW50TWVzc2Fn",
          "ZSJVChpGdW5jdGlvblBvaW50ZXJUeXBlTWVzc2FnZRI3CglzaWduYXR1cmUY",
          "ASABKAsyJC5ucHJvZmlsZXIucHJvdG9idWYuU2lnbmF0dXJlTWVzc2FnZSJX",
          "ChJTekFycmF5VHlwZU1lc3NhZ2USQQoMZWxlbWVudF90eXBlGAEgASgLMisu",
          "bnByb2ZpbGVyLnByb3RvYnVmLlNpZ25hdHVyZUVsZW1lbnRNZXNzYWdlIooB",
          "ChVDdXN0b21Nb2RpZmllck1lc3NhZ2USEAoIcmVxdWlyZWQYASABKAgSFgoO",
          "bW9kaWZpZXJfdG9rZW4YAiABKAcSRwoSdW5tb2RpZmllZF9lbGVtZW50GAMg",
          "ASgLMisubnByb2ZpbGVyLnByb3RvYnVmLlNpZ25hdHVyZUVsZW1lbnRNZXNz",
          "YWdlKoAFChFQcmltaXRpdmVUeXBlQ29kZRIjCh9QUklNSVRJVkVfVFlQRV9D",
          "T0RFX1VOU1BFQ0lGSUVEEAASHAoYUFJJTUlUSVZFX1RZUEVfQ09ERV9WT0lE",
          "EAESHwobUFJJTUlUSVZFX1RZUEVfQ09ERV9CT09MRUFOEAISHAoYUFJJTUlU",
          "SVZFX1RZUEVfQ09ERV9DSEFSEAMSHgoaUFJJTUlUSVZFX1RZUEVfQ09ERV9T",
          "X0JZVEUQBBIcChhQUklNSVRJVkVfVFlQRV9DT0RFX0JZVEUQBRIdChlQUklN",
          "SVRJVkVfVFlQRV9DT0RFX0lOVDE2EAYSHwobUFJJTUlUSVZFX1RZUEVfQ09E",
          "RV9VX0lOVDE2EAcSHQoZUFJJTUlUSVZFX1RZUEVfQ09ERV9JTlQzMhAIEh8K",
          "G1BSSU1JVElWRV9UWVBFX0NPREVfVV9JTlQzMhAJEh0KGVBSSU1JVElWRV9U",
          "WVBFX0NPREVfSU5UNjQQChIfChtQUklNSVRJVkVfVFlQRV9DT0RFX1VfSU5U",
          "NjQQCxIeChpQUklNSVRJVkVfVFlQRV9DT0RFX1NJTkdMRRAMEh4KGlBSSU1J",
          "VElWRV9UWVBFX0NPREVfRE9VQkxFEA0SHgoaUFJJTUlUSVZFX1RZUEVfQ09E",
          "RV9TVFJJTkcQDhInCiNQUklNSVRJVkVfVFlQRV9DT0RFX1RZUEVEX1JFRkVS",
          "RU5DRRAWEh8KG1BSSU1JVElWRV9UWVBFX0NPREVfSU5UX1BUUhAYEiEKHVBS",
          "SU1JVElWRV9UWVBFX0NPREVfVV9JTlRfUFRSEBkSHgoaUFJJTUlUSVZFX1RZ",
          "UEVfQ09ERV9PQkpFQ1QQHEI+qgI7TlByb2ZpbGVyLkZvdW5kYXRpb24uRGF0",
          "YS5NZXRhZGF0YS5TaWduYXR1cmVzLlNlcmlhbGl6YXRpb25iBnByb3RvMw=="));
    // The empty FileDescriptor array declares that this descriptor imports no other descriptor
    // files. The outer GeneratedClrTypeInfo lists one enum type, PrimitiveTypeCode, and null for
    // extensions, followed by fifteen message entries. Entries are bound by position to the
    // messages in the decoded descriptor, and each name array is bound by position to that
    // message's fields. For example, SignatureElementMessage lists twelve property names, from
    // PrimitiveType through CustomModifier, for its twelve fields. Swapping two entries or two
    // names would attach the wrong parser or property to a field. Only SignatureMessage and
    // SignatureElementMessage pass a oneof name list, each containing SubType; the other entries
    // pass null because they declare no oneof. Every message entry passes its class's static
    // Parser, which the reflection layer then uses to create instances of that message.
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(new[] {typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PrimitiveTypeCode), }, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SignatureMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SignatureMessage.Parser, new[]{ "Header", "MethodSignature" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.MethodSignatureMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.MethodSignatureMessage.Parser, new[]{ "GenericParameterCount", "RequiredParameterCount", "ReturnType", "ParameterTypes" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SignatureElementMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SignatureElementMessage.Parser, new[]{ "PrimitiveType", "PointerType", "ByReferenceType", "ValueType", "ClassType", "GenericTypeParameter", "GenericMethodParameter", "ArrayType", "GenericTypeInstance", "FunctionPointerType", "SzArrayType", "CustomModifier" }, new[]{ "SubType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PrimitiveTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PrimitiveTypeMessage.Parser, new[]{ "TypeCode" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PointerTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.PointerTypeMessage.Parser, new[]{ "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ByReferenceTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ByReferenceTypeMessage.Parser, new[]{ "Type" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ValueTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ValueTypeMessage.Parser, new[]{ "TypeToken" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ClassTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ClassTypeMessage.Parser, new[]{ "TypeToken" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericTypeParameterMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericTypeParameterMessage.Parser, new[]{ "Index" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericMethodParameterMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericMethodParameterMessage.Parser, new[]{ "Index" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ArrayTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.ArrayTypeMessage.Parser, new[]{ "ElementType", "Rank", "Sizes", "LowerBounds" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericTypeInstanceMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.GenericTypeInstanceMessage.Parser, new[]{ "GenericType", "TypeArguments" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.FunctionPointerTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.FunctionPointerTypeMessage.Parser, new[]{ "Signature" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SzArrayTypeMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.SzArrayTypeMessage.Parser, new[]{ "ElementType" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.CustomModifierMessage), global::WelvoTec.Foundation.Data.Metadata.Signatures.Serialization.CustomModifierMessage.Parser, new[]{ "Required", "ModifierToken", "UnmodifiedElement" }, null, null, null, null)
          }));
  }
  #endregion

}
#endregion
