/*
 * Holds one serialized metadata record as a protobuf message and converts it back into the
 * matching MetadataItem subclass. The record is a fixed32 token plus at most one of nine
 * sub-messages in the sub_type oneof. The protobuf part reads the binary wire format (MergeFrom
 * into InternalMergeFrom), writes it (WriteTo into InternalWriteTo), predicts its byte count
 * (CalculateSize), and supports cloning, merging and value equality. All nine oneof accessors
 * share the subType_ slot and the subTypeCase_ discriminator, so setting one replaces whichever
 * was set before. ToMetadataItem reads that discriminator and sends it to one private To* method
 * per case; each pairs this message's Token with the fields of the active sub-message.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using System;
using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
using WelvoTec.Foundation.Protobuf;
using MSAssemblyHashAlgorithm = System.Reflection.AssemblyHashAlgorithm;
using MSAssemblyFlags = System.Reflection.AssemblyFlags;
using MSTypeAttributes = System.Reflection.TypeAttributes;
using MSMethodAttributes = System.Reflection.MethodAttributes;
using MSMethodImplAttributes = System.Reflection.MethodImplAttributes;
using MSGenericParameterAttributes = System.Reflection.GenericParameterAttributes;
using MSParameterAttributes = System.Reflection.ParameterAttributes;
namespace WelvoTec.Foundation.Data.Metadata.Serialization {

  /// <summary>
  ///  Wrapper class to support different metadata sub-types.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  internal sealed class MetadataMessage : pb::IMessage<MetadataMessage>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Keeps fields whose tags the parser did not recognise, so writing the message again
    /// reproduces them. InternalMergeFrom fills it as such tags arrive, and Equals, GetHashCode,
    /// CalculateSize and InternalWriteTo all take it into account.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    
    /// <summary>
    /// Reads only the active case's accessor, so the getters of the other cases, which return null,
    /// are never dereferenced. A message carrying only a token, with SubTypeCase None, reaches the
    /// default arm and throws InvalidOperationException.
    /// </summary>
    public MetadataItem ToMetadataItem()
    {
      return SubTypeCase switch
      {
        SubTypeOneofCase.AssemblyDefinition => ToAssemblyDefinition(),
        SubTypeOneofCase.TypeDefinition => ToTypeDefinition(),
        SubTypeOneofCase.TypeReference => ToTypeReference(),
        SubTypeOneofCase.TypeSpecification => ToTypeSpecification(),
        SubTypeOneofCase.MethodDefinition => ToMethodDefinition(),
        SubTypeOneofCase.GenericParameter => ToGenericParameter(),
        SubTypeOneofCase.Parameter => ToParameter(),
        SubTypeOneofCase.CustomAttribute => ToCustomAttribute(),
        SubTypeOneofCase.MemberReference => ToMemberReference(),
        _ => throw new InvalidOperationException($"Invalid subtype '{SubTypeCase}'.")
      };
    }

    private AssemblyDefinition ToAssemblyDefinition()
    {
      // Version parts are uint on the wire and pass through checked casts. A major version of 4
      // stays 4, but 3000000000 exceeds int.MaxValue and throws OverflowException instead of
      // turning negative. An empty PublicKey ByteString becomes null rather than an empty array,
      // and Culture goes through ProtobufHelper.EmptyStringToNull. Name is passed as read.
      var assemblyDefinitionMessage = AssemblyDefinition;
      return new AssemblyDefinition(MetadataSerialization.ConvertToken(Token),
        (MSAssemblyHashAlgorithm)assemblyDefinitionMessage.HashAlgorithm,
        checked((int)assemblyDefinitionMessage.MajorVersion),
        checked((int)assemblyDefinitionMessage.MinorVersion),
        checked((int)assemblyDefinitionMessage.BuildNumber),
        checked((int)assemblyDefinitionMessage.RevisionNumber),
        (MSAssemblyFlags)(int)assemblyDefinitionMessage.Flags,
        assemblyDefinitionMessage.PublicKey.Length > 0 ? assemblyDefinitionMessage.PublicKey.ToByteArray() : null,
        assemblyDefinitionMessage.Name,
        ProtobufHelper.EmptyStringToNull(assemblyDefinitionMessage.Culture));
    }

    private TypeDefinition ToTypeDefinition()
    {
      // RawName goes through ProtobufHelper.EmptyStringToNull and the enclosing type token through
      // ConvertNullableToken. The attributes are cast through int to
      // System.Reflection.TypeAttributes, keeping their numeric value.
      var typeDefinitionMessage = TypeDefinition;
      return new TypeDefinition(MetadataSerialization.ConvertToken(Token),
        ProtobufHelper.EmptyStringToNull(typeDefinitionMessage.RawName), (MSTypeAttributes)(int)typeDefinitionMessage.Attributes,
        MetadataSerialization.ConvertNullableToken(typeDefinitionMessage.EnclosingTypeToken));
    }

    private TypeReference ToTypeReference()
    {
      // Same shape as ToTypeDefinition: the own token, the raw name through EmptyStringToNull, and
      // the resolution scope through ConvertNullableToken.
      var typeReferenceMessage = TypeReference;
      return new TypeReference(MetadataSerialization.ConvertToken(Token), ProtobufHelper.EmptyStringToNull(typeReferenceMessage.RawName),
        MetadataSerialization.ConvertNullableToken(typeReferenceMessage.ResolutionScopeToken));
    }

    private TypeSpecification ToTypeSpecification()
    {
      // Only the token and the signature element built by the signature sub-message's
      // ToSignatureElement extension are carried over.
      var typeSpecificationMessage = TypeSpecification;
      return new TypeSpecification(MetadataSerialization.ConvertToken(Token),
        typeSpecificationMessage.Signature.ToSignatureElement());
    }

    private MethodDefinition ToMethodDefinition()
    {
      // The result of Signature.ToSignature() is cast to MethodSignature, so any other signature
      // kind raises InvalidCastException. RelativeVirtualAddress uses a checked cast. Name is
      // passed unchanged, not through EmptyStringToNull. Semantics is passed as a deferred Select:
      // each entry is converted only when the sequence is enumerated, and again on each later
      // enumeration.
      var methodDefinitionMessage = MethodDefinition;
      return new MethodDefinition(MetadataSerialization.ConvertToken(Token),
        MetadataSerialization.ConvertToken(methodDefinitionMessage.DeclaringTypeToken),
        methodDefinitionMessage.Name, (MSMethodAttributes)(int)methodDefinitionMessage.Attributes,
        (MSMethodImplAttributes)(int)methodDefinitionMessage.ImplementationAttributes,
        checked((int)methodDefinitionMessage.RelativeVirtualAddress),
        (WelvoTec.Foundation.Data.Metadata.Signatures.MethodSignature)methodDefinitionMessage.Signature.ToSignature(),
        methodDefinitionMessage.Semantics.Select(s => s.ToMethodSemantics()));
    }

    private GenericParameter ToGenericParameter()
    {
      // Index goes through a checked cast, so a value above int.MaxValue throws OverflowException.
      // Name is passed unchanged, while Parameter maps an empty name through EmptyStringToNull.
      var genericParameterMessage = GenericParameter;
      return new GenericParameter(MetadataSerialization.ConvertToken(Token),
        MetadataSerialization.ConvertToken(genericParameterMessage.ParentToken),
        checked((int)genericParameterMessage.Index), genericParameterMessage.Name,
        (MSGenericParameterAttributes)(int)genericParameterMessage.Attributes);
    }

    private Parameter ToParameter()
    {
      // SequenceNumber goes through a checked cast. The name, unlike GenericParameter's, is passed
      // through EmptyStringToNull.
      var parameterMessage = Parameter;
      return new Parameter(MetadataSerialization.ConvertToken(Token),
        MetadataSerialization.ConvertToken(parameterMessage.ParentToken),
        checked((int)parameterMessage.SequenceNumber), ProtobufHelper.EmptyStringToNull(parameterMessage.Name),
        (MSParameterAttributes)(int)parameterMessage.Attributes);
    }

    private CustomAttribute ToCustomAttribute()
    {
      // An empty Value ByteString becomes null instead of a zero-length array, matching how
      // ToAssemblyDefinition treats PublicKey.
      var customAttributeMessage = CustomAttribute;
      return new CustomAttribute(MetadataSerialization.ConvertToken(Token),
        MetadataSerialization.ConvertToken(customAttributeMessage.ParentToken),
        MetadataSerialization.ConvertToken(customAttributeMessage.ConstructorToken),
        customAttributeMessage.Value.Length > 0 ? customAttributeMessage.Value.ToByteArray() : null);
    }

    private MemberReference ToMemberReference()
    {
      // Unlike ToMethodDefinition, the result of ToSignature() is passed without a cast, so any
      // signature kind is accepted here.
      var memberReferenceMessage = MemberReference;
      return new MemberReference(MetadataSerialization.ConvertToken(Token),
        MetadataSerialization.ConvertToken(memberReferenceMessage.ParentToken), memberReferenceMessage.Name,
        memberReferenceMessage.Signature.ToSignature());
    }

    /// <summary>
    /// One static parser is shared by all callers; its factory builds an empty message that parsing
    /// then fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<MetadataMessage> _parser = new pb::MessageParser<MetadataMessage>(() => new MetadataMessage());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<MetadataMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes the message type at index 0 of the file descriptor held by MetadataReflection, so
      // this type must stay at that position in that descriptor.
      get { return MetadataReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The interface property forwards to the static Descriptor, so both give the same instance.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MetadataMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MetadataMessage(MetadataMessage other) : this() {
      // The token is a value and is simply copied. Only the active oneof case is deep-copied
      // through its Clone, so the copy shares no sub-message with the original. A source in case
      // None leaves the copy empty.
      token_ = other.token_;
      switch (other.SubTypeCase) {
        case SubTypeOneofCase.AssemblyDefinition:
          AssemblyDefinition = other.AssemblyDefinition.Clone();
          break;
        case SubTypeOneofCase.TypeDefinition:
          TypeDefinition = other.TypeDefinition.Clone();
          break;
        case SubTypeOneofCase.TypeReference:
          TypeReference = other.TypeReference.Clone();
          break;
        case SubTypeOneofCase.TypeSpecification:
          TypeSpecification = other.TypeSpecification.Clone();
          break;
        case SubTypeOneofCase.MethodDefinition:
          MethodDefinition = other.MethodDefinition.Clone();
          break;
        case SubTypeOneofCase.GenericParameter:
          GenericParameter = other.GenericParameter.Clone();
          break;
        case SubTypeOneofCase.Parameter:
          Parameter = other.Parameter.Clone();
          break;
        case SubTypeOneofCase.CustomAttribute:
          CustomAttribute = other.CustomAttribute.Clone();
          break;
        case SubTypeOneofCase.MemberReference:
          MemberReference = other.MemberReference.Clone();
          break;
      }

      // Unknown fields are cloned too, so the copy writes the same unrecognised bytes as the
      // source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MetadataMessage Clone() {
      // Delegates to the copy constructor, so the result is a deep copy of the token, the active
      // sub-message and the unknown fields.
      return new MetadataMessage(this);
    }

    /// <summary>Field number for the "token" field.</summary>
    public const int TokenFieldNumber = 1;
    /// <summary>
    /// A proto3 scalar: zero counts as unset, so InternalWriteTo skips it and
    /// MergeFrom(MetadataMessage) never copies a zero over an existing token.
    /// </summary>
    private uint token_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint Token {
      get { return token_; }
      set {
        token_ = value;
      }
    }

    /// <summary>Field number for the "assembly_definition" field.</summary>
    public const int AssemblyDefinitionFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AssemblyDefinitionMessage AssemblyDefinition {
      // The getter returns null unless this is the active case. Assigning null clears the oneof to
      // None whichever case was active before, because the setter overwrites the shared slot and
      // the discriminator unconditionally.
      get { return subTypeCase_ == SubTypeOneofCase.AssemblyDefinition ? (AssemblyDefinitionMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.AssemblyDefinition;
      }
    }

    /// <summary>Field number for the "type_definition" field.</summary>
    public const int TypeDefinitionFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public TypeDefinitionMessage TypeDefinition {
      // The same oneof pattern as AssemblyDefinition: non-null selects this case, null clears
      // whatever case is set.
      get { return subTypeCase_ == SubTypeOneofCase.TypeDefinition ? (TypeDefinitionMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.TypeDefinition;
      }
    }

    /// <summary>Field number for the "type_reference" field.</summary>
    public const int TypeReferenceFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public TypeReferenceMessage TypeReference {
      // Same oneof pattern; MergeFrom and InternalMergeFrom use the null from an inactive getter
      // to decide whether to start a fresh sub-message.
      get { return subTypeCase_ == SubTypeOneofCase.TypeReference ? (TypeReferenceMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.TypeReference;
      }
    }

    /// <summary>Field number for the "type_specification" field.</summary>
    public const int TypeSpecificationFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public TypeSpecificationMessage TypeSpecification {
      get { return subTypeCase_ == SubTypeOneofCase.TypeSpecification ? (TypeSpecificationMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.TypeSpecification;
      }
    }

    /// <summary>Field number for the "method_definition" field.</summary>
    public const int MethodDefinitionFieldNumber = 6;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MethodDefinitionMessage MethodDefinition {
      // Same oneof pattern. ToMethodDefinition reads this accessor only after ToMetadataItem has
      // checked that the case is active.
      get { return subTypeCase_ == SubTypeOneofCase.MethodDefinition ? (MethodDefinitionMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.MethodDefinition;
      }
    }

    /// <summary>Field number for the "generic_parameter" field.</summary>
    public const int GenericParameterFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public GenericParameterMessage GenericParameter {
      get { return subTypeCase_ == SubTypeOneofCase.GenericParameter ? (GenericParameterMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.GenericParameter;
      }
    }

    /// <summary>Field number for the "parameter" field.</summary>
    public const int ParameterFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ParameterMessage Parameter {
      // Same oneof pattern; setting this replaces any other active sub_type.
      get { return subTypeCase_ == SubTypeOneofCase.Parameter ? (ParameterMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.Parameter;
      }
    }

    /// <summary>Field number for the "custom_attribute" field.</summary>
    public const int CustomAttributeFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CustomAttributeMessage CustomAttribute {
      get { return subTypeCase_ == SubTypeOneofCase.CustomAttribute ? (CustomAttributeMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.CustomAttribute;
      }
    }

    /// <summary>Field number for the "member_reference" field.</summary>
    public const int MemberReferenceFieldNumber = 10;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MemberReferenceMessage MemberReference {
      // Same oneof pattern. This is the last case, field 10, so it is also the last sub-message
      // written by InternalWriteTo.
      get { return subTypeCase_ == SubTypeOneofCase.MemberReference ? (MemberReferenceMessage) subType_ : null; }
      set {
        subType_ = value;
        subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.MemberReference;
      }
    }

    /// <summary>
    /// The single storage slot for all nine cases. The setters keep its runtime type matched to
    /// subTypeCase_, which the getters rely on when they cast.
    /// </summary>
    private object subType_;
    /// <summary>Enum of possible cases for the "sub_type" oneof.</summary>
    public enum SubTypeOneofCase {
      None = 0,
      /// <summary>
      /// Each case's value equals its field number. For example, MethodDefinition = 6 matches
      /// MethodDefinitionFieldNumber and wire tag 50, which is 6 &lt;&lt; 3 | 2.
      /// </summary>
      AssemblyDefinition = 2,
      TypeDefinition = 3,
      TypeReference = 4,
      TypeSpecification = 5,
      MethodDefinition = 6,
      GenericParameter = 7,
      Parameter = 8,
      CustomAttribute = 9,
      MemberReference = 10,
    }
    /// <summary>
    /// The discriminator for subType_. It is changed only by the oneof setters and ClearSubType,
    /// and starts at None.
    /// </summary>
    private SubTypeOneofCase subTypeCase_ = SubTypeOneofCase.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SubTypeOneofCase SubTypeCase {
      get { return subTypeCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearSubType() {
      // Resets both parts together, so every oneof getter returns null afterwards and
      // ToMetadataItem would throw.
      subTypeCase_ = SubTypeOneofCase.None;
      subType_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Anything that is not a MetadataMessage turns into null through the as-cast and compares
      // unequal.
      return Equals(other as MetadataMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(MetadataMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Token != other.Token) return false;
      // Comparing all nine accessors works because inactive ones return null on both sides, and
      // object.Equals(null, null) is true. Only the active sub-messages are actually compared by
      // value.
      if (!object.Equals(AssemblyDefinition, other.AssemblyDefinition)) return false;
      if (!object.Equals(TypeDefinition, other.TypeDefinition)) return false;
      if (!object.Equals(TypeReference, other.TypeReference)) return false;
      if (!object.Equals(TypeSpecification, other.TypeSpecification)) return false;
      if (!object.Equals(MethodDefinition, other.MethodDefinition)) return false;
      if (!object.Equals(GenericParameter, other.GenericParameter)) return false;
      if (!object.Equals(Parameter, other.Parameter)) return false;
      if (!object.Equals(CustomAttribute, other.CustomAttribute)) return false;
      if (!object.Equals(MemberReference, other.MemberReference)) return false;
      if (SubTypeCase != other.SubTypeCase) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XOR-combines the nonzero token, the active sub-message's hash, the case number (for
      // example 6 for MethodDefinition) and the unknown fields. This covers the same parts that
      // Equals compares.
      int hash = 1;
      if (Token != 0) hash ^= Token.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.AssemblyDefinition) hash ^= AssemblyDefinition.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.TypeDefinition) hash ^= TypeDefinition.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.TypeReference) hash ^= TypeReference.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.TypeSpecification) hash ^= TypeSpecification.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.MethodDefinition) hash ^= MethodDefinition.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.GenericParameter) hash ^= GenericParameter.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.Parameter) hash ^= Parameter.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.CustomAttribute) hash ^= CustomAttribute.GetHashCode();
      if (subTypeCase_ == SubTypeOneofCase.MemberReference) hash ^= MemberReference.GetHashCode();
      hash ^= (int) subTypeCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage ends up calling InternalWriteTo below with a write context over this
      // stream.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Token != 0) {
        // Tag 13 is field 1 << 3 | wire type 5 (fixed32), followed by the four bytes of the token.
        // A zero token writes nothing.
        output.WriteRawTag(13);
        output.WriteFixed32(Token);
      }
      if (subTypeCase_ == SubTypeOneofCase.AssemblyDefinition) {
        // Tag 18 is field 2 << 3 | wire type 2 (length-delimited). The later branches follow the
        // same rule: 26, 34, 42, 50, 58, 66, 74 and 82 for fields 3 to 10. Only one branch can
        // match, since the case holds one value.
        output.WriteRawTag(18);
        output.WriteMessage(AssemblyDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeDefinition) {
        output.WriteRawTag(26);
        output.WriteMessage(TypeDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeReference) {
        output.WriteRawTag(34);
        output.WriteMessage(TypeReference);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeSpecification) {
        output.WriteRawTag(42);
        output.WriteMessage(TypeSpecification);
      }
      if (subTypeCase_ == SubTypeOneofCase.MethodDefinition) {
        output.WriteRawTag(50);
        output.WriteMessage(MethodDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.GenericParameter) {
        output.WriteRawTag(58);
        output.WriteMessage(GenericParameter);
      }
      if (subTypeCase_ == SubTypeOneofCase.Parameter) {
        output.WriteRawTag(66);
        output.WriteMessage(Parameter);
      }
      if (subTypeCase_ == SubTypeOneofCase.CustomAttribute) {
        output.WriteRawTag(74);
        output.WriteMessage(CustomAttribute);
      }
      if (subTypeCase_ == SubTypeOneofCase.MemberReference) {
        output.WriteRawTag(82);
        output.WriteMessage(MemberReference);
      }
      // Unknown fields are appended after the known ones, in the form they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Token != 0) {
        // One tag byte plus four fixed bytes: a field number below 16 fits its tag in one varint
        // byte. A message with only a nonzero token is therefore 5 bytes long.
        size += 1 + 4;
      }
      if (subTypeCase_ == SubTypeOneofCase.AssemblyDefinition) {
        // ComputeMessageSize covers the sub-message's length prefix and its body, and the 1 is its
        // tag byte. These sums must stay in step with what InternalWriteTo writes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(AssemblyDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeDefinition) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TypeDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeReference) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TypeReference);
      }
      if (subTypeCase_ == SubTypeOneofCase.TypeSpecification) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TypeSpecification);
      }
      if (subTypeCase_ == SubTypeOneofCase.MethodDefinition) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MethodDefinition);
      }
      if (subTypeCase_ == SubTypeOneofCase.GenericParameter) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GenericParameter);
      }
      if (subTypeCase_ == SubTypeOneofCase.Parameter) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Parameter);
      }
      if (subTypeCase_ == SubTypeOneofCase.CustomAttribute) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CustomAttribute);
      }
      if (subTypeCase_ == SubTypeOneofCase.MemberReference) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MemberReference);
      }
      if (_unknownFields != null) {
        // Adds the unknown fields' own encoded size, matching their write at the end of
        // InternalWriteTo.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(MetadataMessage other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // A zero token in the source counts as unset, so merging it never clears this message's
      // token.
      if (other.Token != 0) {
        Token = other.Token;
      }
      // If the source's case matches this one, its sub-message is merged field by field into the
      // existing one. If the cases differ, the getter here returns null, so a fresh sub-message
      // replaces the old case. A source in case None leaves the oneof untouched.
      switch (other.SubTypeCase) {
        case SubTypeOneofCase.AssemblyDefinition:
          if (AssemblyDefinition == null) {
            AssemblyDefinition = new AssemblyDefinitionMessage();
          }
          AssemblyDefinition.MergeFrom(other.AssemblyDefinition);
          break;
        case SubTypeOneofCase.TypeDefinition:
          if (TypeDefinition == null) {
            TypeDefinition = new TypeDefinitionMessage();
          }
          TypeDefinition.MergeFrom(other.TypeDefinition);
          break;
        case SubTypeOneofCase.TypeReference:
          if (TypeReference == null) {
            TypeReference = new TypeReferenceMessage();
          }
          TypeReference.MergeFrom(other.TypeReference);
          break;
        case SubTypeOneofCase.TypeSpecification:
          if (TypeSpecification == null) {
            TypeSpecification = new TypeSpecificationMessage();
          }
          TypeSpecification.MergeFrom(other.TypeSpecification);
          break;
        case SubTypeOneofCase.MethodDefinition:
          if (MethodDefinition == null) {
            MethodDefinition = new MethodDefinitionMessage();
          }
          MethodDefinition.MergeFrom(other.MethodDefinition);
          break;
        case SubTypeOneofCase.GenericParameter:
          if (GenericParameter == null) {
            GenericParameter = new GenericParameterMessage();
          }
          GenericParameter.MergeFrom(other.GenericParameter);
          break;
        case SubTypeOneofCase.Parameter:
          if (Parameter == null) {
            Parameter = new ParameterMessage();
          }
          Parameter.MergeFrom(other.Parameter);
          break;
        case SubTypeOneofCase.CustomAttribute:
          if (CustomAttribute == null) {
            CustomAttribute = new CustomAttributeMessage();
          }
          CustomAttribute.MergeFrom(other.CustomAttribute);
          break;
        case SubTypeOneofCase.MemberReference:
          if (MemberReference == null) {
            MemberReference = new MemberReferenceMessage();
          }
          MemberReference.MergeFrom(other.MemberReference);
          break;
      }

      // Unknown fields from both messages are combined, so neither side's unrecognised data is
      // lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom below, merging the parsed fields into this
      // instance rather than replacing it.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        // Wire type 4 marks the end of a group, so parsing stops there and leaves the rest to the
        // enclosing reader.
        if ((tag & 7) == 4) {
          return;
        }
        switch(tag) {
          default:
            // Any tag not listed, including a known field number with an unexpected wire type such
            // as field 1 as a varint (tag 8), is kept as an unknown field.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 13: {
            // If the token appears more than once, the last value read wins.
            Token = input.ReadFixed32();
            break;
          }
          case 18: {
            // When this case is already active, the builder starts from the existing contents, so
            // repeated occurrences of field 2 merge. Assigning it through the setter switches the
            // case, so a later field of another case replaces this one and the last sub_type read
            // wins.
            AssemblyDefinitionMessage subBuilder = new AssemblyDefinitionMessage();
            if (subTypeCase_ == SubTypeOneofCase.AssemblyDefinition) {
              subBuilder.MergeFrom(AssemblyDefinition);
            }
            input.ReadMessage(subBuilder);
            AssemblyDefinition = subBuilder;
            break;
          }
          case 26: {
            // Same build-merge-assign sequence as field 2, here for field 3 under tag 26.
            TypeDefinitionMessage subBuilder = new TypeDefinitionMessage();
            if (subTypeCase_ == SubTypeOneofCase.TypeDefinition) {
              subBuilder.MergeFrom(TypeDefinition);
            }
            input.ReadMessage(subBuilder);
            TypeDefinition = subBuilder;
            break;
          }
          case 34: {
            TypeReferenceMessage subBuilder = new TypeReferenceMessage();
            if (subTypeCase_ == SubTypeOneofCase.TypeReference) {
              subBuilder.MergeFrom(TypeReference);
            }
            input.ReadMessage(subBuilder);
            TypeReference = subBuilder;
            break;
          }
          case 42: {
            TypeSpecificationMessage subBuilder = new TypeSpecificationMessage();
            if (subTypeCase_ == SubTypeOneofCase.TypeSpecification) {
              subBuilder.MergeFrom(TypeSpecification);
            }
            input.ReadMessage(subBuilder);
            TypeSpecification = subBuilder;
            break;
          }
          case 50: {
            // Same sequence for field 6. A MethodDefinitionMessage split across several
            // occurrences in the input ends up as one merged message.
            MethodDefinitionMessage subBuilder = new MethodDefinitionMessage();
            if (subTypeCase_ == SubTypeOneofCase.MethodDefinition) {
              subBuilder.MergeFrom(MethodDefinition);
            }
            input.ReadMessage(subBuilder);
            MethodDefinition = subBuilder;
            break;
          }
          case 58: {
            GenericParameterMessage subBuilder = new GenericParameterMessage();
            if (subTypeCase_ == SubTypeOneofCase.GenericParameter) {
              subBuilder.MergeFrom(GenericParameter);
            }
            input.ReadMessage(subBuilder);
            GenericParameter = subBuilder;
            break;
          }
          case 66: {
            ParameterMessage subBuilder = new ParameterMessage();
            if (subTypeCase_ == SubTypeOneofCase.Parameter) {
              subBuilder.MergeFrom(Parameter);
            }
            input.ReadMessage(subBuilder);
            Parameter = subBuilder;
            break;
          }
          case 74: {
            // Same sequence for field 9 under tag 74. The merged sub-message is assigned through
            // the setter so subTypeCase_ follows it.
            CustomAttributeMessage subBuilder = new CustomAttributeMessage();
            if (subTypeCase_ == SubTypeOneofCase.CustomAttribute) {
              subBuilder.MergeFrom(CustomAttribute);
            }
            input.ReadMessage(subBuilder);
            CustomAttribute = subBuilder;
            break;
          }
          case 82: {
            // Same sequence for field 10 under tag 82, the highest field number this parser
            // recognises. Higher numbers fall to the default branch.
            MemberReferenceMessage subBuilder = new MemberReferenceMessage();
            if (subTypeCase_ == SubTypeOneofCase.MemberReference) {
              subBuilder.MergeFrom(MemberReference);
            }
            input.ReadMessage(subBuilder);
            MemberReference = subBuilder;
            break;
          }
        }
      }
    }
  }
}
#endregion Designer generated code
