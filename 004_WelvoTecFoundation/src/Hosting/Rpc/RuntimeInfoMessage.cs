/*
 * Defines a protobuf message that carries facts about one running .NET runtime: its process id,
 * executable path, arguments, version numbers, platform, runtime type and environment variables.
 * Reading and writing the wire format go through the IBufferMessage methods: WriteTo and
 * MergeFrom(CodedInputStream) pass the work to InternalWriteTo and InternalMergeFrom. Any field
 * left at its default (zero, an empty string, X86 or Unknown) is skipped when writing, hashing and
 * sizing, and is not copied by MergeFrom. Tags this build does not recognise are kept in
 * _unknownFields and written back out. ToRuntimeInfo turns the decoded message into the
 * Session-side RuntimeInfo value.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using WelvoTec.Foundation.Session;

namespace WelvoTec.Foundation.Hosting.Rpc;

/// <summary>
/// The debugger shows the JSON text from ToString rather than the type name, so all set fields are
/// visible at a glance.
/// </summary>
[global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
internal sealed class RuntimeInfoMessage : IMessage<RuntimeInfoMessage>, IEquatable<RuntimeInfoMessage>, IDeepCloneable<RuntimeInfoMessage>, IBufferMessage {
    /// <summary>
    /// A single parser is shared by all callers. Its factory gives each parse a new empty instance,
    /// so parsed messages never share state with one another.
    /// </summary>
    private static readonly global::Google.Protobuf.MessageParser<RuntimeInfoMessage> _parser = new global::Google.Protobuf.MessageParser<RuntimeInfoMessage>(() => new RuntimeInfoMessage());
    /// <summary>
    /// Holds fields whose tags InternalMergeFrom did not recognise. It stays null until such a
    /// field arrives, and each user of it checks for null first.
    /// </summary>
    private global::Google.Protobuf.UnknownFieldSet _unknownFields;

    /// <summary>
    /// The values are passed in the order RuntimeInfo expects. The two enums are converted by their
    /// numbers, so an undefined value read off the wire reaches the Session enum unchanged. The
    /// message's own RepeatedField and MapField instances are passed, not clones.
    /// </summary>
    public IRuntimeInfo ToRuntimeInfo()
        => new RuntimeInfo(
            SystemProcessId,
            ExecutablePath,
            CommandLineArguments,
            MaxProfilerInfoVersion,
            ClrInstanceId,
            (global::WelvoTec.Foundation.Session.RuntimePlatform)RuntimePlatform,
            (global::WelvoTec.Foundation.Session.RuntimeType)RuntimeType,
            MajorVersion,
            MinorVersion,
            BuildNumber,
            QfeVersion,
            Version,
            EnvironmentVariables);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.MessageParser<RuntimeInfoMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Index 2 picks the third message type declared in the HostingReflection descriptor.
      // Reordering the messages in that schema would make this point at the wrong type.
      get { return global::WelvoTec.Foundation.Hosting.Rpc.HostingReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor global::Google.Protobuf.IMessage.Descriptor {
      get { return Descriptor; }
    }

    private int systemProcessId_;
    /// <summary>Field number for the "systemProcessId" field.</summary>
    public const int SystemProcessIdFieldNumber = 1;
    /// <summary>
    /// Starts as an empty string rather than null. The writer, the hash and the size code all read
    /// .Length on it without a null check.
    /// </summary>
    private string executablePath_ = "";
    /// <summary>Field number for the "executablePath" field.</summary>
    public const int ExecutablePathFieldNumber = 2;
    private readonly static global::Google.Protobuf.FieldCodec<string> _repeated_commandLineArguments_codec
        = global::Google.Protobuf.FieldCodec.ForString(26);
    private readonly global::Google.Protobuf.Collections.RepeatedField<string> commandLineArguments_ = new global::Google.Protobuf.Collections.RepeatedField<string>();
    /// <summary>Field number for the "commandLineArguments" field.</summary>
    public const int CommandLineArgumentsFieldNumber = 3;
    private int maxProfilerInfoVersion_;
    /// <summary>Field number for the "maxProfilerInfoVersion" field.</summary>
    public const int MaxProfilerInfoVersionFieldNumber = 4;
    private int clrInstanceId_;
    /// <summary>Field number for the "clrInstanceId" field.</summary>
    public const int ClrInstanceIdFieldNumber = 5;
    /// <summary>
    /// X86 is treated as the unset value. A message whose platform is X86 writes nothing for field
    /// 6, and the reader gets X86 back through this initial value.
    /// </summary>
    private global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform runtimePlatform_ = global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform.X86;
    /// <summary>Field number for the "runtimePlatform" field.</summary>
    public const int RuntimePlatformFieldNumber = 6;
    private global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType runtimeType_ = global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType.Unknown;
    /// <summary>Field number for the "runtimeType" field.</summary>
    public const int RuntimeTypeFieldNumber = 7;
    private int majorVersion_;
    /// <summary>Field number for the "majorVersion" field.</summary>
    public const int MajorVersionFieldNumber = 8;
    private int minorVersion_;
    /// <summary>Field number for the "minorVersion" field.</summary>
    public const int MinorVersionFieldNumber = 9;
    private int buildNumber_;
    /// <summary>Field number for the "buildNumber" field.</summary>
    public const int BuildNumberFieldNumber = 10;
    private int qfeVersion_;
    /// <summary>Field number for the "qfeVersion" field.</summary>
    public const int QfeVersionFieldNumber = 11;
    private string version_ = "";
    /// <summary>Field number for the "version" field.</summary>
    public const int VersionFieldNumber = 12;
    private static readonly MapField<string, string>.Codec _map_environmentVariables_codec
        = new MapField<string, string>.Codec(global::Google.Protobuf.FieldCodec.ForString(10, ""), global::Google.Protobuf.FieldCodec.ForString(18, ""), 106);
    private readonly MapField<string, string> environmentVariables_ = new MapField<string, string>();
    /// <summary>Field number for the "environmentVariables" field.</summary>
    public const int EnvironmentVariablesFieldNumber = 13;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RuntimeInfoMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RuntimeInfoMessage(RuntimeInfoMessage other) : this() {
      // Scalars and strings can be assigned directly because strings are immutable. The two
      // collections and the unknown fields are cloned below, so changing the copy never changes
      // the source.
      systemProcessId_ = other.systemProcessId_;
      executablePath_ = other.executablePath_;
      commandLineArguments_ = other.commandLineArguments_.Clone();
      maxProfilerInfoVersion_ = other.maxProfilerInfoVersion_;
      clrInstanceId_ = other.clrInstanceId_;
      runtimePlatform_ = other.runtimePlatform_;
      runtimeType_ = other.runtimeType_;
      majorVersion_ = other.majorVersion_;
      minorVersion_ = other.minorVersion_;
      buildNumber_ = other.buildNumber_;
      qfeVersion_ = other.qfeVersion_;
      version_ = other.version_;
      environmentVariables_ = other.environmentVariables_.Clone();
      // UnknownFieldSet.Clone returns null when the source is null, so a copy made before any
      // unknown field arrived keeps the lazy null.
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public RuntimeInfoMessage Clone() {
      return new RuntimeInfoMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SystemProcessId {
      get { return systemProcessId_; }
      set {
        systemProcessId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExecutablePath {
      get { return executablePath_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. That keeps executablePath_ non-null,
        // which the unguarded .Length reads elsewhere in the class rely on.
        executablePath_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.Collections.RepeatedField<string> CommandLineArguments {
      // The property is get-only, so callers change the list in place. The collection object
      // itself is never swapped except in the copy constructor.
      get { return commandLineArguments_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MaxProfilerInfoVersion {
      get { return maxProfilerInfoVersion_; }
      set {
        maxProfilerInfoVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ClrInstanceId {
      get { return clrInstanceId_; }
      set {
        clrInstanceId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform RuntimePlatform {
      get { return runtimePlatform_; }
      set {
        runtimePlatform_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType RuntimeType {
      get { return runtimeType_; }
      set {
        runtimeType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MajorVersion {
      get { return majorVersion_; }
      set {
        majorVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int MinorVersion {
      get { return minorVersion_; }
      set {
        minorVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int BuildNumber {
      get { return buildNumber_; }
      set {
        buildNumber_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int QfeVersion {
      get { return qfeVersion_; }
      set {
        qfeVersion_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Version {
      get { return version_; }
      set {
        // The same null guard as ExecutablePath, which keeps version_ safe for the .Length checks.
        version_ = global::Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.Collections.MapField<string, string> EnvironmentVariables {
      // There is no setter; entries are added or removed on the returned map itself.
      get { return environmentVariables_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as RuntimeInfoMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(RuntimeInfoMessage other) {
      // A null argument, including a non-RuntimeInfoMessage passed through Equals(object) and
      // turned into null by the as-cast, compares unequal rather than throwing.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SystemProcessId != other.SystemProcessId) return false;
      if (ExecutablePath != other.ExecutablePath) return false;
      // RepeatedField equality compares element by element in order. The same arguments in a
      // different order count as different.
      if(!commandLineArguments_.Equals(other.commandLineArguments_)) return false;
      if (MaxProfilerInfoVersion != other.MaxProfilerInfoVersion) return false;
      if (ClrInstanceId != other.ClrInstanceId) return false;
      if (RuntimePlatform != other.RuntimePlatform) return false;
      if (RuntimeType != other.RuntimeType) return false;
      if (MajorVersion != other.MajorVersion) return false;
      if (MinorVersion != other.MinorVersion) return false;
      if (BuildNumber != other.BuildNumber) return false;
      if (QfeVersion != other.QfeVersion) return false;
      if (Version != other.Version) return false;
      if (!EnvironmentVariables.Equals(other.EnvironmentVariables)) return false;
      // Unknown fields take part in equality too, so two messages with the same known fields but
      // different unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Combines field hashes with XOR and skips default-valued scalars in the same way
      // serialization does. Equal messages therefore get equal hashes. Because XOR cancels out,
      // different messages can still collide, for example when two fields hold the same value.
      int hash = 1;
      if (SystemProcessId != 0) hash ^= SystemProcessId.GetHashCode();
      if (ExecutablePath.Length != 0) hash ^= ExecutablePath.GetHashCode();
      hash ^= commandLineArguments_.GetHashCode();
      if (MaxProfilerInfoVersion != 0) hash ^= MaxProfilerInfoVersion.GetHashCode();
      if (ClrInstanceId != 0) hash ^= ClrInstanceId.GetHashCode();
      if (RuntimePlatform != global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform.X86) hash ^= RuntimePlatform.GetHashCode();
      if (RuntimeType != global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType.Unknown) hash ^= RuntimeType.GetHashCode();
      if (MajorVersion != 0) hash ^= MajorVersion.GetHashCode();
      if (MinorVersion != 0) hash ^= MinorVersion.GetHashCode();
      if (BuildNumber != 0) hash ^= BuildNumber.GetHashCode();
      if (QfeVersion != 0) hash ^= QfeVersion.GetHashCode();
      if (Version.Length != 0) hash ^= Version.GetHashCode();
      hash ^= EnvironmentVariables.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text for logs and the debugger. It is not the wire format, and parsing does
      // not accept it.
      return global::Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(global::Google.Protobuf.CodedOutputStream output) {
      // WriteRawMessage routes to InternalWriteTo below through the IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void global::Google.Protobuf.IBufferMessage.InternalWriteTo(ref global::Google.Protobuf.WriteContext output) {
      // Each tag byte is the field number shifted left by three, ORed with the wire type. Here
      // that gives 8 for field 1 as a varint. Fields are written in field-number order, and any
      // field left at its default is left out.
      if (SystemProcessId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(SystemProcessId);
      }
      if (ExecutablePath.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ExecutablePath);
      }
      // Writes one tag-26 record per argument. An empty list writes nothing, and the reader then
      // sees an empty list.
      commandLineArguments_.WriteTo(ref output, _repeated_commandLineArguments_codec);
      if (MaxProfilerInfoVersion != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxProfilerInfoVersion);
      }
      if (ClrInstanceId != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(ClrInstanceId);
      }
      // Platform X86 is never written because it is the default, so a reader cannot tell an
      // explicit X86 from a platform that was never set.
      if (RuntimePlatform != global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform.X86) {
        output.WriteRawTag(48);
        output.WriteEnum((int) RuntimePlatform);
      }
      if (RuntimeType != global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType.Unknown) {
        output.WriteRawTag(56);
        output.WriteEnum((int) RuntimeType);
      }
      if (MajorVersion != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(MajorVersion);
      }
      if (MinorVersion != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(MinorVersion);
      }
      if (BuildNumber != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(BuildNumber);
      }
      if (QfeVersion != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(QfeVersion);
      }
      if (Version.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Version);
      }
      // Each map entry becomes a nested tag-106 message holding a key and a value. The order
      // follows the map's own iteration.
      environmentVariables_.WriteTo(ref output, _map_environmentVariables_codec);
      // Unknown fields are written last, so data from a newer schema that passed through this
      // build is sent on.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo field by field, or the buffer sized from this result would not
      // fit the bytes written. The leading 1 is the one-byte tag, since every field number here is
      // at most 15. For example, SystemProcessId = 300 needs a two-byte varint, so it adds 1 + 2 =
      // 3. Any negative int32 takes ten varint bytes.
      int size = 0;
      if (SystemProcessId != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(SystemProcessId);
      }
      if (ExecutablePath.Length != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(ExecutablePath);
      }
      // The repeated and map codecs count their own tag and length prefix for each element, so no
      // separate 1 is added here.
      size += commandLineArguments_.CalculateSize(_repeated_commandLineArguments_codec);
      if (MaxProfilerInfoVersion != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(MaxProfilerInfoVersion);
      }
      if (ClrInstanceId != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(ClrInstanceId);
      }
      if (RuntimePlatform != global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform.X86) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) RuntimePlatform);
      }
      if (RuntimeType != global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType.Unknown) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeEnumSize((int) RuntimeType);
      }
      if (MajorVersion != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(MajorVersion);
      }
      if (MinorVersion != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(MinorVersion);
      }
      if (BuildNumber != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(BuildNumber);
      }
      if (QfeVersion != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeInt32Size(QfeVersion);
      }
      if (Version.Length != 0) {
        size += 1 + global::Google.Protobuf.CodedOutputStream.ComputeStringSize(Version);
      }
      size += environmentVariables_.CalculateSize(_map_environmentVariables_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(RuntimeInfoMessage other) {
      // Merging null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to its default. For
      // example, merging a message with MajorVersion 0 into one with MajorVersion 5 leaves it at
      // 5.
      if (other.SystemProcessId != 0) {
        SystemProcessId = other.SystemProcessId;
      }
      if (other.ExecutablePath.Length != 0) {
        ExecutablePath = other.ExecutablePath;
      }
      // Arguments are appended, not replaced. Merging two messages with two arguments each gives
      // four.
      commandLineArguments_.Add(other.commandLineArguments_);
      if (other.MaxProfilerInfoVersion != 0) {
        MaxProfilerInfoVersion = other.MaxProfilerInfoVersion;
      }
      if (other.ClrInstanceId != 0) {
        ClrInstanceId = other.ClrInstanceId;
      }
      if (other.RuntimePlatform != global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform.X86) {
        RuntimePlatform = other.RuntimePlatform;
      }
      if (other.RuntimeType != global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType.Unknown) {
        RuntimeType = other.RuntimeType;
      }
      if (other.MajorVersion != 0) {
        MajorVersion = other.MajorVersion;
      }
      if (other.MinorVersion != 0) {
        MinorVersion = other.MinorVersion;
      }
      if (other.BuildNumber != 0) {
        BuildNumber = other.BuildNumber;
      }
      if (other.QfeVersion != 0) {
        QfeVersion = other.QfeVersion;
      }
      if (other.Version.Length != 0) {
        Version = other.Version;
      }
      // MapField.MergeFrom adds the other map's entries and overwrites any keys that are already
      // present, so on a duplicate key the incoming value wins.
      environmentVariables_.MergeFrom(other.environmentVariables_);
      _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(global::Google.Protobuf.CodedInputStream input) {
      // ReadRawMessage routes to InternalMergeFrom below. Reading into an existing instance merges
      // into its current contents rather than clearing them first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void global::Google.Protobuf.IBufferMessage.InternalMergeFrom(ref global::Google.Protobuf.ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
      // Wire type 4 marks the end of a group. Returning here lets an enclosing group parser
      // consume that tag.
      if ((tag & 7) == 4) {
        // Abort on any end group tag.
        return;
      }
      switch(tag) {
        default:
          // Any tag not listed below, including a known field number with an unexpected wire type,
          // is stored in _unknownFields instead of failing the parse.
          _unknownFields = global::Google.Protobuf.UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // If a scalar field appears more than once on the wire, each read overwrites the last,
          // so the final occurrence wins.
          SystemProcessId = input.ReadInt32();
          break;
        }
        case 18: {
          ExecutablePath = input.ReadString();
          break;
        }
        case 26: {
          // Each tag-26 record appends one more argument, so repeated records accumulate in the
          // order they appear.
          commandLineArguments_.AddEntriesFrom(ref input, _repeated_commandLineArguments_codec);
          break;
        }
        case 32: {
          MaxProfilerInfoVersion = input.ReadInt32();
          break;
        }
        case 40: {
          ClrInstanceId = input.ReadInt32();
          break;
        }
        case 48: {
          // The enum is cast from the raw int without a range check. A value that this build's
          // RuntimePlatform does not define is kept as a number, not rejected or replaced by the
          // default.
          RuntimePlatform = (global::WelvoTec.Foundation.Hosting.Rpc.RuntimePlatform) input.ReadEnum();
          break;
        }
        case 56: {
          // A RuntimeType value above the enum's defined members is stored as its bare number.
          // ToRuntimeInfo then carries that number into the Session enum.
          RuntimeType = (global::WelvoTec.Foundation.Hosting.Rpc.RuntimeType) input.ReadEnum();
          break;
        }
        case 64: {
          MajorVersion = input.ReadInt32();
          break;
        }
        case 72: {
          MinorVersion = input.ReadInt32();
          break;
        }
        case 80: {
          BuildNumber = input.ReadInt32();
          break;
        }
        case 88: {
          QfeVersion = input.ReadInt32();
          break;
        }
        case 98: {
          Version = input.ReadString();
          break;
        }
        case 106: {
          // Each tag-106 record adds one entry. A key that appears again replaces the earlier
          // value.
          environmentVariables_.AddEntriesFrom(ref input, _map_environmentVariables_codec);
          break;
        }
      }
      }
    }

}
