/*
 * Defines four protocol buffer message types for a hosting RPC. The first request pairs a module
 * id with a list of MetadataMessage entries, and its reply declares no fields. The second request
 * names a method by module id, method definition token and declaring type id, and its reply
 * carries a method id. Each class keeps its known fields plus an UnknownFieldSet, so tags it does
 * not recognise survive a parse-and-rewrite round trip. Writing flows WriteTo → WriteRawMessage →
 * InternalWriteTo, and parsing flows MergeFrom(CodedInputStream) or Parser → ReadRawMessage →
 * InternalMergeFrom, with CalculateSize required to count exactly the bytes InternalWriteTo emits.
 */
using System;
using System.Diagnostics;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Grpc.Core;

using WelvoTec.Foundation.Data.Metadata.Serialization;

namespace WelvoTec.Foundation.Hosting.Rpc;

/// <summary>
/// Request message with a 64-bit module id as field 1 and a repeated MetadataMessage list as field
/// 2; the debugger shows its ToString output.
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
internal sealed class AddModuleMetadataRequest : IMessage<AddModuleMetadataRequest>, IMessage, IEquatable<AddModuleMetadataRequest>, IDeepCloneable<AddModuleMetadataRequest>, IBufferMessage
{
    /// <summary>
    /// A single parser instance is shared by all callers, and its factory creates a fresh empty
    /// message for every parse, so parsed results never share state.
    /// </summary>
    private static readonly MessageParser<AddModuleMetadataRequest> _parser = new MessageParser<AddModuleMetadataRequest>(() => new AddModuleMetadataRequest());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not handle. It stays null until
    /// the first such field arrives, and every null check below treats null as an empty set.
    /// </summary>
    private UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static MessageParser<AddModuleMetadataRequest> Parser { get { return _parser; } }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 13 is this message's position in the descriptor's message list. It has to match the
      // order in the descriptor built by HostingReflection, because reflection-based features such
      // as the JSON formatter used by ToString read the field layout from it.
      get { return global::WelvoTec.Foundation.Hosting.Rpc.HostingReflection.Descriptor.MessageTypes[13]; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataRequest() {
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataRequest(AddModuleMetadataRequest other) : this() {
      // Copies the scalar by value and deep-clones both the metadata list and the unknown fields,
      // so later edits to the copy's Metadata leave the source untouched.
      moduleId_ = other.moduleId_;
      metadata_ = other.metadata_.Clone();
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataRequest Clone() {
      return new AddModuleMetadataRequest(this);
    }
    /// <summary>Field number for the "module_id" field.</summary>
    public const int ModuleIdFieldNumber = 1;
    /// <summary>
    /// Under proto3 rules, 0 is the default and is never written to the wire, so a message with
    /// ModuleId 0 decodes the same as one that omits the field.
    /// </summary>
    private long moduleId_;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long ModuleId {
      get { return moduleId_; }
      set {
        moduleId_ = value;
      }
    }

    /// <summary>Field number for the "metadata" field.</summary>
    public const int MetadataFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2 (2 &lt;&lt; 3 | 2 = 18), so each MetadataMessage is
    /// written as its own length-prefixed record.
    /// </summary>
    private static readonly FieldCodec<global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataMessage> _repeated_metadata_codec
        = FieldCodec.ForMessage(18, global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataMessage.Parser);
    /// <summary>
    /// Exposed only through a getter, so callers change the list in place and can never replace it
    /// or set it to null.
    /// </summary>
    private readonly RepeatedField<global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataMessage> metadata_ = new RepeatedField<global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataMessage>();
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RepeatedField<global::WelvoTec.Foundation.Data.Metadata.Serialization.MetadataMessage> Metadata {
      get { return metadata_; }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload turns null into false.
      return Equals(other as AddModuleMetadataRequest);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AddModuleMetadataRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Metadata is compared element by element and in order, so two requests holding the same
      // entries in a different order are unequal; unknown fields must match as well.
      if (ModuleId != other.ModuleId) return false;
      if(!metadata_.Equals(other.metadata_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Zero fields are skipped, matching proto3 where 0 and absent mean the same. Every part that
      // is hashed also takes part in Equals, so equal messages get equal hashes.
      int hash = 1;
      if (ModuleId != 0L) hash ^= ModuleId.GetHashCode();
      hash ^= metadata_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Renders the message as diagnostic JSON; the DebuggerDisplay attribute on the class shows
      // this string.
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
      // Takes the buffer-based path, which calls InternalWriteTo below through the IBufferMessage
      // interface.
      output.WriteRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
      // Tag 8 is field 1 with wire type 0 (varint), and the whole field is left out when it is 0.
      // Fields are written in ascending field-number order.
      if (ModuleId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(ModuleId);
      }
      // Writes one tag-18, length-prefixed record per entry, and an empty list writes nothing.
      metadata_.WriteTo(ref output, _repeated_metadata_codec);
      if (_unknownFields != null) {
        // Unrecognised fields are written back after the known ones, so a round trip keeps them,
        // though not necessarily in their original position.
        _unknownFields.WriteTo(ref output);
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ModuleId != 0L) {
        // One byte for tag 8 plus the varint length. For example, ModuleId 300 needs 2 varint
        // bytes for a total of 3, while any negative value needs 10 varint bytes for a total of
        // 11.
        size += 1 + CodedOutputStream.ComputeInt64Size(ModuleId);
      }
      // Per entry, this counts the tag byte, the length prefix and the entry's own encoded size.
      size += metadata_.CalculateSize(_repeated_metadata_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AddModuleMetadataRequest other) {
      // A null argument counts as an empty message, so merging it changes nothing.
      if (other == null) {
        return;
      }
      // A zero in other cannot be told apart from an absent field, so merging never clears a
      // nonzero ModuleId; to reset it, assign 0 directly.
      if (other.ModuleId != 0L) {
        ModuleId = other.ModuleId;
      }
      // Appends other's entries after the existing ones instead of replacing them, so merging the
      // same request twice doubles the list.
      metadata_.Add(other.metadata_);
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
      // Parsing merges into this instance, so on a populated message it overwrites scalars and
      // appends metadata instead of starting from empty.
      input.ReadRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited message, and
      // that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      // The low three bits of a tag hold the wire type, and type 4 marks the end of a group.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Unrecognised tags are stored instead of rejected. This includes a known field number
            // with an unexpected wire type, such as tag 10 (field 1, length-delimited).
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If field 1 appears more than once, the last value read wins.
            ModuleId = input.ReadInt64();
            break;
          }
          case 18: {
            // Each tag-18 record decodes one MetadataMessage and appends it, so repeated records
            // build up in wire order.
            metadata_.AddEntriesFrom(ref input, _repeated_metadata_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Reply with no declared fields; its only content is the unknown fields it received, and an
  /// instance without them serializes to zero bytes.
  /// </summary>
  [DebuggerDisplay("{ToString(),nq}")]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
internal sealed class AddModuleMetadataResponse : IMessage<AddModuleMetadataResponse>, IMessage, IEquatable<AddModuleMetadataResponse>, IDeepCloneable<AddModuleMetadataResponse>, IBufferMessage
{
    private static readonly MessageParser<AddModuleMetadataResponse> _parser = new MessageParser<AddModuleMetadataResponse>(() => new AddModuleMetadataResponse());
    private UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static MessageParser<AddModuleMetadataResponse> Parser { get { return _parser; } }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 14, the entry right after the request's 13 in the same descriptor message list.
      get { return global::WelvoTec.Foundation.Hosting.Rpc.HostingReflection.Descriptor.MessageTypes[14]; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataResponse() {
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataResponse(AddModuleMetadataResponse other) : this() {
      // Unknown fields are the only state to copy.
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddModuleMetadataResponse Clone() {
      return new AddModuleMetadataResponse(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AddModuleMetadataResponse);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AddModuleMetadataResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Two responses are equal exactly when their unknown-field sets are equal, so two fresh
      // instances, both holding null, compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // A fresh instance with no unknown fields always hashes to 1.
      int hash = 1;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
      if (_unknownFields != null) {
        // This is the only output, so an empty set writes no bytes.
        _unknownFields.WriteTo(ref output);
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      // Returns 0 for an instance with no unknown fields, matching the empty output of
      // InternalWriteTo.
      return size;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AddModuleMetadataResponse other) {
      if (other == null) {
        return;
      }
      // Only unknown fields can be merged, since the message declares none of its own.
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            // Every tag falls through to here, so any field a sender includes is kept and written
            // back out.
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
        }
      }
    }
  }

  /// <summary>
  /// Request that identifies a method by a 64-bit module id (field 1), a 32-bit method definition
  /// token (field 2) and a 64-bit declaring type id (field 3).
  /// </summary>
  [DebuggerDisplay("{ToString(),nq}")]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
internal sealed class AddMethodRequest : IMessage<AddMethodRequest>, IMessage, IEquatable<AddMethodRequest>, IDeepCloneable<AddMethodRequest>, IBufferMessage
{
    private static readonly MessageParser<AddMethodRequest> _parser = new MessageParser<AddMethodRequest>(() => new AddMethodRequest());
    private UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static MessageParser<AddMethodRequest> Parser { get { return _parser; } }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 15 in the same descriptor message list, which must stay in step with the
      // descriptor's declared order.
      get { return global::WelvoTec.Foundation.Hosting.Rpc.HostingReflection.Descriptor.MessageTypes[15]; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodRequest() {
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodRequest(AddMethodRequest other) : this() {
      // All three fields are value types, so plain assignment copies them fully; only the unknown
      // fields need a clone.
      moduleId_ = other.moduleId_;
      methodDefinitionToken_ = other.methodDefinitionToken_;
      declaringTypeId_ = other.declaringTypeId_;
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodRequest Clone() {
      return new AddMethodRequest(this);
    }
    /// <summary>Field number for the "module_id" field.</summary>
    public const int ModuleIdFieldNumber = 1;
    private long moduleId_;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long ModuleId {
      get { return moduleId_; }
      set {
        moduleId_ = value;
      }
    }

    /// <summary>Field number for the "method_definition_token" field.</summary>
    public const int MethodDefinitionTokenFieldNumber = 2;
    /// <summary>
    /// Signed 32-bit, unlike the two 64-bit ids, so it is read and written with the Int32 varint
    /// methods.
    /// </summary>
    private int methodDefinitionToken_;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MethodDefinitionToken {
      get { return methodDefinitionToken_; }
      set {
        methodDefinitionToken_ = value;
      }
    }

    /// <summary>Field number for the "declaring_type_id" field.</summary>
    public const int DeclaringTypeIdFieldNumber = 3;
    private long declaringTypeId_;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long DeclaringTypeId {
      get { return declaringTypeId_; }
      set {
        declaringTypeId_ = value;
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AddMethodRequest);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AddMethodRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The three scalars are compared first and any difference returns false early; unknown
      // fields decide the rest.
      if (ModuleId != other.ModuleId) return false;
      if (MethodDefinitionToken != other.MethodDefinitionToken) return false;
      if (DeclaringTypeId != other.DeclaringTypeId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Each field that is 0 is left out of the hash, in line with 0 being the unset value.
      if (ModuleId != 0L) hash ^= ModuleId.GetHashCode();
      if (MethodDefinitionToken != 0) hash ^= MethodDefinitionToken.GetHashCode();
      if (DeclaringTypeId != 0L) hash ^= DeclaringTypeId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
      // Tags 8, 16 and 24 are field numbers 1, 2 and 3 shifted left by three, with wire type 0
      // (varint). Each field is skipped when it is 0.
      if (ModuleId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(ModuleId);
      }
      if (MethodDefinitionToken != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MethodDefinitionToken);
      }
      if (DeclaringTypeId != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(DeclaringTypeId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (ModuleId != 0L) {
        size += 1 + CodedOutputStream.ComputeInt64Size(ModuleId);
      }
      if (MethodDefinitionToken != 0) {
        // A negative token is sign-extended to 64 bits on the wire. So -1 costs 1 + 10 = 11 bytes,
        // while a token of 1 costs 1 + 1 = 2.
        size += 1 + CodedOutputStream.ComputeInt32Size(MethodDefinitionToken);
      }
      if (DeclaringTypeId != 0L) {
        size += 1 + CodedOutputStream.ComputeInt64Size(DeclaringTypeId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AddMethodRequest other) {
      if (other == null) {
        return;
      }
      // Each nonzero field of other overwrites this one's, and zero fields leave the current value
      // alone. For example, merging {ModuleId 5} into {ModuleId 3, DeclaringTypeId 7} gives
      // ModuleId 5 with DeclaringTypeId still 7.
      if (other.ModuleId != 0L) {
        ModuleId = other.ModuleId;
      }
      if (other.MethodDefinitionToken != 0) {
        MethodDefinitionToken = other.MethodDefinitionToken;
      }
      if (other.DeclaringTypeId != 0L) {
        DeclaringTypeId = other.DeclaringTypeId;
      }
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of the input or of the enclosing
      // length-limited message.
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // If a field tag repeats, each case overwrites the earlier value, so the last occurrence
          // wins.
          case 8: {
            ModuleId = input.ReadInt64();
            break;
          }
          // Tag 16 is field 2 as a varint; the value is read as a 32-bit int.
          case 16: {
            MethodDefinitionToken = input.ReadInt32();
            break;
          }
          // Tag 24 is field 3 as a varint, read as a 64-bit id.
          case 24: {
            DeclaringTypeId = input.ReadInt64();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Reply carrying a single 64-bit method id as field 1.
  /// </summary>
  [DebuggerDisplay("{ToString(),nq}")]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
internal sealed class AddMethodResponse : IMessage<AddMethodResponse>, IMessage, IEquatable<AddMethodResponse>, IDeepCloneable<AddMethodResponse>, IBufferMessage
{
    private static readonly MessageParser<AddMethodResponse> _parser = new MessageParser<AddMethodResponse>(() => new AddMethodResponse());
    private UnknownFieldSet _unknownFields;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static MessageParser<AddMethodResponse> Parser { get { return _parser; } }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 16, the last of the four consecutive entries 13 to 16 used by these messages.
      get { return global::WelvoTec.Foundation.Hosting.Rpc.HostingReflection.Descriptor.MessageTypes[16]; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodResponse() {
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodResponse(AddMethodResponse other) : this() {
      // Copies the id by value and clones the unknown fields, so the copy is independent of the
      // source.
      methodId_ = other.methodId_;
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public AddMethodResponse Clone() {
      return new AddMethodResponse(this);
    }
    /// <summary>Field number for the "method_id" field.</summary>
    public const int MethodIdFieldNumber = 1;
    private long methodId_;
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long MethodId {
      get { return methodId_; }
      set {
        methodId_ = value;
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as AddMethodResponse);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(AddMethodResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Ids must match before unknown fields are compared.
      if (MethodId != other.MethodId) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Method id 0 contributes nothing, matching its omission on the wire.
      if (MethodId != 0L) hash ^= MethodId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output) {
      // Method id 0 is not written, so a receiver cannot tell a zero id from an absent one.
      if (MethodId != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(MethodId);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (MethodId != 0L) {
        // For example, MethodId 1 gives 1 + 1 = 2 bytes, while 128 needs two varint bytes and
        // gives 3.
        size += 1 + CodedOutputStream.ComputeInt64Size(MethodId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(AddMethodResponse other) {
      if (other == null) {
        return;
      }
      // A zero id in other cannot overwrite an id that is already set.
      if (other.MethodId != 0L) {
        MethodId = other.MethodId;
      }
      _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
          default:
            _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Tag 8 sets the id, and a later tag 8 in the same input replaces it; every other tag
            // goes to the unknown fields.
            MethodId = input.ReadInt64();
            break;
          }
        }
      }
    }
  }
