/*
 * Holds process session options as Protocol Buffers messages. The outer message carries a
 * string-to-string environment variable map plus at most one of three option sub-messages. The
 * executable sub-message carries a path, an argument string and a working directory. Copying,
 * comparing, merging and sizing the outer message recurse into whichever sub-message is active.
 * Writing goes from WriteTo through the library's raw writer into InternalWriteTo, and parsing
 * goes from MergeFrom(CodedInputStream) into InternalMergeFrom. Unrecognised fields are kept in an
 * unknown-field set so they survive a round trip, and empty strings and maps count as defaults and
 * are not written.
 */
using System.Diagnostics;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace WelvoTec.Foundation.Session.Serialization;

/// <summary>
/// The debugger shows the JSON diagnostic text returned by ToString instead of the bare type name.
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
internal sealed class ProcessSessionOptionsMessage : global::Google.Protobuf.IMessage<ProcessSessionOptionsMessage>, pb::IBufferMessage
{
    /// <summary>
    /// Shared parser whose factory hands each parse a fresh, empty message to fill.
    /// </summary>
    private static readonly pb::MessageParser<ProcessSessionOptionsMessage> _parser = new pb::MessageParser<ProcessSessionOptionsMessage>(() => new ProcessSessionOptionsMessage());
    /// <summary>
    /// Holds wire fields that match no case in InternalMergeFrom. It stays null until one is seen,
    /// and once set it is written back out and counted in equality, hashing and size.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.MessageParser<ProcessSessionOptionsMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Looks the descriptor up by position in the reflection descriptor's message list, so this
        // index has to match the order of messages there.
        get { return global::WelvoTec.Foundation.Session.Serialization.SessionReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ProcessSessionOptionsMessage() {
    }

    /// <summary>
    /// Builds a deep copy: the map and the active sub-message are cloned rather than shared, so
    /// later edits to the copy leave other untouched.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ProcessSessionOptionsMessage(ProcessSessionOptionsMessage other) : this() {
        environmentVariables_ = other.environmentVariables_.Clone();
        // Only the active case is copied. None matches no branch and leaves subType_ null, as the
        // field initializer set it.
        switch (other.SubTypeCase) {
        case SubTypeOneofCase.ExecutableOptions:
            ExecutableOptions = other.ExecutableOptions.Clone();
            break;
        case SubTypeOneofCase.IisExpressOptions:
            IisExpressOptions = other.IisExpressOptions.Clone();
            break;
        case SubTypeOneofCase.AspNetCoreOptions:
            AspNetCoreOptions = other.AspNetCoreOptions.Clone();
            break;
        }

        _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ProcessSessionOptionsMessage Clone() {
        return new ProcessSessionOptionsMessage(this);
    }

    /// <summary>Field number for the "EnvironmentVariables" field.</summary>
    public const int EnvironmentVariablesFieldNumber = 1;
    /// <summary>
    /// Map entries go on the wire as repeated field 1 with tag 10 (field 1, length-delimited).
    /// Inside each entry the key uses tag 10 and the value uses tag 18, which is field 2,
    /// length-delimited.
    /// </summary>
    private static readonly pbc::MapField<string, string>.Codec _map_environmentVariables_codec
        = new pbc::MapField<string, string>.Codec(pb::FieldCodec.ForString(10), pb::FieldCodec.ForString(18), 10);
    /// <summary>
    /// Readonly, so the map instance itself is never replaced; copying and merging change its
    /// contents instead.
    /// </summary>
    private readonly pbc::MapField<string, string> environmentVariables_ = new pbc::MapField<string, string>();

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::MapField<string, string> EnvironmentVariables {
        get { return environmentVariables_; }
    }

    /// <summary>Field number for the "ExecutableOptions" field.</summary>
    public const int ExecutableOptionsFieldNumber = 16;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage ExecutableOptions {
        // Returns null unless this case is active, so reading one case never exposes another
        // case's payload.
        get { return subTypeCase_ == SubTypeOneofCase.ExecutableOptions ? (global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage) subType_ : null; }
        set {
            // Assigning any object replaces whatever case was active. Assigning null clears the
            // oneof to None even when a different case was set: setting ExecutableOptions to null
            // while IisExpressOptions is active drops the IIS Express payload.
            subType_ = value;
            subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ExecutableOptions;
        }
    }

    /// <summary>Field number for the "IISExpressOptions" field.</summary>
    public const int IisExpressOptionsFieldNumber = 17;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage IisExpressOptions {
        get { return subTypeCase_ == SubTypeOneofCase.IisExpressOptions ? (global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage) subType_ : null; }
        set {
            subType_ = value;
            subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.IisExpressOptions;
        }
    }

    /// <summary>Field number for the "AspNetCoreOptions" field.</summary>
    public const int AspNetCoreOptionsFieldNumber = 18;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage AspNetCoreOptions {
        get { return subTypeCase_ == SubTypeOneofCase.AspNetCoreOptions ? (global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage) subType_ : null; }
        set {
            subType_ = value;
            subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.AspNetCoreOptions;
        }
    }

    /// <summary>
    /// Holds the active case's payload. Only the three setters and ClearSubType write it, so its
    /// run-time type always matches subTypeCase_.
    /// </summary>
    private object subType_;
    /// <summary>Enum of possible cases for the "SubType" oneof.</summary>
    public enum SubTypeOneofCase {
        None = 0,
        /// <summary>
        /// Each case value equals its field number, so casting the case to int gives the field
        /// number of the active payload.
        /// </summary>
        ExecutableOptions = 16,
        IisExpressOptions = 17,
        AspNetCoreOptions = 18,
    }
    private SubTypeOneofCase subTypeCase_ = SubTypeOneofCase.None;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public SubTypeOneofCase SubTypeCase {
        get { return subTypeCase_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearSubType() {
        subTypeCase_ = SubTypeOneofCase.None;
        subType_ = null;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
        return Equals(other as ProcessSessionOptionsMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ProcessSessionOptionsMessage other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        // Map equality compares the entries, not the instances.
        if (!EnvironmentVariables.Equals(other.EnvironmentVariables)) return false;
        // An inactive case reads as null on both sides and compares equal, so in effect only the
        // active payloads are compared. The case check below then requires both messages to have
        // the same active case.
        if (!object.Equals(ExecutableOptions, other.ExecutableOptions)) return false;
        if (!object.Equals(IisExpressOptions, other.IisExpressOptions)) return false;
        if (!object.Equals(AspNetCoreOptions, other.AspNetCoreOptions)) return false;
        if (SubTypeCase != other.SubTypeCase) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
        // Combines the part hashes with XOR, starting from 1. Equal messages share case, payload,
        // map and unknown fields, so they hash equally.
        int hash = 1;
        hash ^= EnvironmentVariables.GetHashCode();
        if (subTypeCase_ == SubTypeOneofCase.ExecutableOptions) hash ^= ExecutableOptions.GetHashCode();
        if (subTypeCase_ == SubTypeOneofCase.IisExpressOptions) hash ^= IisExpressOptions.GetHashCode();
        if (subTypeCase_ == SubTypeOneofCase.AspNetCoreOptions) hash ^= AspNetCoreOptions.GetHashCode();
        hash ^= (int) subTypeCase_;
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
        // Produces JSON text meant for reading while debugging, not a wire format.
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
        // The library's raw writer calls back into InternalWriteTo below with a buffer-based
        // context.
        output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
        // An empty map writes nothing, so a message with no variables and no active case
        // serializes to zero bytes unless unknown fields exist.
        environmentVariables_.WriteTo(ref output, _map_environmentVariables_codec);
        if (subTypeCase_ == SubTypeOneofCase.ExecutableOptions) {
            // Field 16 with the length-delimited wire type gives tag (16 << 3) | 2 = 130. That
            // needs two varint bytes, 130 then 1. Fields 17 and 18 give 138 and 146 the same way.
            output.WriteRawTag(130, 1);
            output.WriteMessage(ExecutableOptions);
        }
        if (subTypeCase_ == SubTypeOneofCase.IisExpressOptions) {
            output.WriteRawTag(138, 1);
            output.WriteMessage(IisExpressOptions);
        }
        if (subTypeCase_ == SubTypeOneofCase.AspNetCoreOptions) {
            output.WriteRawTag(146, 1);
            output.WriteMessage(AspNetCoreOptions);
        }
        if (_unknownFields != null) {
            // Unknown fields are appended after the known ones, so a message parsed with
            // unrecognised fields writes them back.
            _unknownFields.WriteTo(ref output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
        int size = 0;
        size += environmentVariables_.CalculateSize(_map_environmentVariables_codec);
        if (subTypeCase_ == SubTypeOneofCase.ExecutableOptions) {
            // The 2 is the two-byte tag, and ComputeMessageSize adds the length prefix and the
            // body. A 5-byte payload therefore costs 2 + 1 + 5 = 8 bytes, and this sum must match
            // what InternalWriteTo emits.
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(ExecutableOptions);
        }
        if (subTypeCase_ == SubTypeOneofCase.IisExpressOptions) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(IisExpressOptions);
        }
        if (subTypeCase_ == SubTypeOneofCase.AspNetCoreOptions) {
            size += 2 + pb::CodedOutputStream.ComputeMessageSize(AspNetCoreOptions);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ProcessSessionOptionsMessage other) {
        // A null source is ignored rather than rejected.
        if (other == null) {
            return;
        }
        // Entries from other are added, and a key already present here takes other's value.
        environmentVariables_.MergeFrom(other.environmentVariables_);
        // When other's case matches this one, the getter returns the existing payload and the two
        // merge field by field. When it differs, the getter returns null, a new payload is created
        // and the setter switches the case, discarding the old payload.
        switch (other.SubTypeCase) {
            case SubTypeOneofCase.ExecutableOptions: {
                if (ExecutableOptions == null) {
                    ExecutableOptions = new global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage();
                }
                ExecutableOptions.MergeFrom(other.ExecutableOptions);
                break;
            }
            case SubTypeOneofCase.IisExpressOptions: {
                if (IisExpressOptions == null) {
                    IisExpressOptions = new global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage();
                }
                IisExpressOptions.MergeFrom(other.IisExpressOptions);
                break;
            }
            case SubTypeOneofCase.AspNetCoreOptions: {
                if (AspNetCoreOptions == null) {
                    AspNetCoreOptions = new global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage();
                }
                AspNetCoreOptions.MergeFrom(other.AspNetCoreOptions);
                break;
            }
        }

        // Keeps unknown fields from both messages instead of replacing this message's set.
        _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
        // The raw reader calls InternalMergeFrom. Values already present stay unless the input
        // overwrites them, so parsing into a non-empty message merges rather than resets.
        input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
        uint tag;
        // ReadTag returns 0 at the end of input, which ends the loop normally.
        while ((tag = input.ReadTag()) != 0) {
            // The low three bits of a tag are the wire type.
            if ((tag & 7) == 4) {
                // Abort on any end group tag.
                return;
            }
            switch(tag) {
                default:
                    // Any tag not listed, including a known field number sent with an unexpected
                    // wire type, is stored as an unknown field rather than dropped.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 10: {
                    // Each tag-10 occurrence carries one map entry. A key that appears twice keeps
                    // the later value.
                    environmentVariables_.AddEntriesFrom(ref input, _map_environmentVariables_codec);
                    break;
                }
                case 130: {
                    // The builder is first filled with the existing payload when this case is
                    // already active, so repeated occurrences of the field merge. If a different
                    // case was active, the setter below switches the case and that payload is
                    // dropped.
                    global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage subBuilder = new global::WelvoTec.Foundation.Session.Serialization.ExecutableSessionOptionsMessage();
                    if (subTypeCase_ == SubTypeOneofCase.ExecutableOptions) {
                        subBuilder.MergeFrom(ExecutableOptions);
                    }
                    // Reads the length prefix and then the nested fields into the builder, on top
                    // of anything copied in above.
                    input.ReadMessage(subBuilder);
                    ExecutableOptions = subBuilder;
                    break;
                }
                case 138: {
                    global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage subBuilder = new global::WelvoTec.Foundation.Session.Serialization.IISExpressSessionOptionsMessage();
                    if (subTypeCase_ == SubTypeOneofCase.IisExpressOptions) {
                        subBuilder.MergeFrom(IisExpressOptions);
                    }
                    input.ReadMessage(subBuilder);
                    IisExpressOptions = subBuilder;
                    break;
                }
                case 146: {
                    global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage subBuilder = new global::WelvoTec.Foundation.Session.Serialization.AspNetCoreSessionOptionsMessage();
                    if (subTypeCase_ == SubTypeOneofCase.AspNetCoreOptions) {
                        subBuilder.MergeFrom(AspNetCoreOptions);
                    }
                    input.ReadMessage(subBuilder);
                    AspNetCoreOptions = subBuilder;
                    break;
                }
            }
        }
    }
}

/// <summary>
/// Describes a process launch by path, argument string and working directory. Each field is a
/// string whose empty value is its default: empty values are neither hashed nor written, and they
/// cannot overwrite during a merge.
/// </summary>
[DebuggerDisplay("{ToString(),nq}")]
internal sealed class ExecutableSessionOptionsMessage : global::Google.Protobuf.IMessage<ExecutableSessionOptionsMessage>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<ExecutableSessionOptionsMessage> _parser = new pb::MessageParser<ExecutableSessionOptionsMessage>(() => new ExecutableSessionOptionsMessage());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.MessageParser<ExecutableSessionOptionsMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
        // Same positional descriptor lookup as the outer message, using the next slot.
        get { return global::WelvoTec.Foundation.Session.Serialization.SessionReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
        get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExecutableSessionOptionsMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExecutableSessionOptionsMessage(ExecutableSessionOptionsMessage other) : this() {
        // Strings are immutable, so copying the references is enough to make the copy independent.
        executablePath_ = other.executablePath_;
        arguments_ = other.arguments_;
        workingDirectory_ = other.workingDirectory_;
        _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ExecutableSessionOptionsMessage Clone() {
        return new ExecutableSessionOptionsMessage(this);
    }

    /// <summary>Field number for the "ExecutablePath" field.</summary>
    public const int ExecutablePathFieldNumber = 1;
    /// <summary>
    /// Starts empty rather than null, and the setter keeps it non-null, so the Length checks below
    /// never meet null.
    /// </summary>
    private string executablePath_ = "";

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExecutablePath {
        get { return executablePath_; }
        set {
            // CheckNotNull throws ArgumentNullException on null, so null can never be stored.
            // Callers clear a field by assigning an empty string.
            executablePath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    /// <summary>Field number for the "Arguments" field.</summary>
    public const int ArgumentsFieldNumber = 2;
    private string arguments_ = "";

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Arguments {
        get { return arguments_; }
        set {
            arguments_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    /// <summary>Field number for the "WorkingDirectory" field.</summary>
    public const int WorkingDirectoryFieldNumber = 3;
    private string workingDirectory_ = "";

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string WorkingDirectory {
        get { return workingDirectory_; }
        set {
            workingDirectory_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
        return Equals(other as ExecutableSessionOptionsMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ExecutableSessionOptionsMessage other) {
        if (ReferenceEquals(other, null)) {
            return false;
        }
        if (ReferenceEquals(other, this)) {
            return true;
        }
        // Compares strings by value, so an unset field and an explicitly empty one are the same
        // state.
        if (ExecutablePath != other.ExecutablePath) return false;
        if (Arguments != other.Arguments) return false;
        if (WorkingDirectory != other.WorkingDirectory) return false;
        return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
        int hash = 1;
        // Empty strings are skipped here just as they are skipped on write, so the hash agrees
        // with Equals.
        if (ExecutablePath.Length != 0) hash ^= ExecutablePath.GetHashCode();
        if (Arguments.Length != 0) hash ^= Arguments.GetHashCode();
        if (WorkingDirectory.Length != 0) hash ^= WorkingDirectory.GetHashCode();
        if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
        }
        return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
        return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
        output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
        if (ExecutablePath.Length != 0) {
            // Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type, each
            // fitting in one byte.
            output.WriteRawTag(10);
            output.WriteString(ExecutablePath);
        }
        if (Arguments.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Arguments);
        }
        if (WorkingDirectory.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(WorkingDirectory);
        }
        if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
        }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
        int size = 0;
        if (ExecutablePath.Length != 0) {
            // The size is one tag byte plus the length prefix plus the UTF-8 bytes. For "app" that
            // is 1 + 1 + 3 = 5.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ExecutablePath);
        }
        if (Arguments.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Arguments);
        }
        if (WorkingDirectory.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(WorkingDirectory);
        }
        if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
        }
        return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ExecutableSessionOptionsMessage other) {
        if (other == null) {
            return;
        }
        // Only non-empty values overwrite, so a merge cannot clear a field. Merging a source whose
        // Arguments is empty keeps this message's Arguments unchanged.
        if (other.ExecutablePath.Length != 0) {
            ExecutablePath = other.ExecutablePath;
        }
        if (other.Arguments.Length != 0) {
            Arguments = other.Arguments;
        }
        if (other.WorkingDirectory.Length != 0) {
            WorkingDirectory = other.WorkingDirectory;
        }
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
        // Parsing fills this instance in place through InternalMergeFrom below.
        input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
        uint tag;
        // Reads until ReadTag returns 0 at the end of input.
        while ((tag = input.ReadTag()) != 0) {
            if ((tag & 7) == 4) {
                // Abort on any end group tag.
                return;
            }
            switch(tag) {
                default:
                    // Unlisted tags are stored so they are written back unchanged.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 10: {
                    // If the same field appears more than once, the later value replaces the
                    // earlier one.
                    ExecutablePath = input.ReadString();
                    break;
                }
                case 18: {
                    Arguments = input.ReadString();
                    break;
                }
                case 26: {
                    WorkingDirectory = input.ReadString();
                    break;
                }
            }
        }
    }
}
