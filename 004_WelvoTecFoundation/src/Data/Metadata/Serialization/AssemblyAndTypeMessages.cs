/*
 * Defines three protocol buffer message classes for assembly metadata. One holds an assembly
 * definition: hash algorithm, four version parts, flags, public key, name and culture. One holds a
 * type definition: raw name, attributes and enclosing type token. One holds a type reference: raw
 * name and resolution scope token. Each class runs the same cycle: the static Parser builds an
 * empty instance and fills it through InternalMergeFrom, and WriteTo goes through InternalWriteTo,
 * whose byte count CalculateSize must match exactly. Fields at their default (zero, None or empty)
 * are never written and are skipped by merge and hashing, so a default field and an absent one
 * look the same. Tags no case recognizes are kept in _unknownFields and written back out.
 */
using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace WelvoTec.Foundation.Data.Metadata.Serialization
{
    /// <summary>
    /// The debugger shows an instance through ToString, that is as the diagnostic JSON produced
    /// further down, instead of the bare type name.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    internal sealed class AssemblyDefinitionMessage : IMessage<AssemblyDefinitionMessage>, IMessage, IEquatable<AssemblyDefinitionMessage>, IDeepCloneable<AssemblyDefinitionMessage>, IBufferMessage
    {
        /// <summary>
        /// Stays null until a parse meets an unrecognized tag or a merge brings some in; each use
        /// below either checks for null first or hands it to the UnknownFieldSet helpers.
        /// </summary>
        private UnknownFieldSet _unknownFields;
        /// <summary>
        /// Each field number feeds a wire tag below, computed as the number shifted left three bits
        /// plus the wire type. Field 1 as varint (type 0) gives tag 8, and field 7 as
        /// length-delimited (type 2) gives 7*8+2 = 58.
        /// </summary>
        public const int HashAlgorithmFieldNumber = 1;
        private AssemblyHashAlgorithm hashAlgorithm_;
        public const int MajorVersionFieldNumber = 2;
        private uint majorVersion_;
        public const int MinorVersionFieldNumber = 3;
        private uint minorVersion_;
        public const int BuildNumberFieldNumber = 4;
        private uint buildNumber_;
        public const int RevisionNumberFieldNumber = 5;
        private uint revisionNumber_;
        public const int FlagsFieldNumber = 6;
        private uint flags_;
        public const int PublicKeyFieldNumber = 7;
        /// <summary>
        /// Starts as the empty ByteString rather than null, so the Length checks in hashing,
        /// sizing, writing and merging never meet null; the setter keeps it that way.
        /// </summary>
        private ByteString publicKey_ = ByteString.Empty;
        public const int NameFieldNumber = 8;
        /// <summary>
        /// Strings start empty, not null, for the same reason as publicKey_; an empty string counts
        /// as unset and is never written.
        /// </summary>
        private string name_ = "";
        public const int CultureFieldNumber = 9;
        private string culture_ = "";

        /// <summary>
        /// Gets the parser.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<AssemblyDefinitionMessage> Parser { get { return _parser; } }
        /// <summary>
        /// The factory gives each parse a fresh, all-default message, which InternalMergeFrom then
        /// fills from the input.
        /// </summary>
        private static readonly MessageParser<AssemblyDefinitionMessage> _parser = new MessageParser<AssemblyDefinitionMessage>(() => new AssemblyDefinitionMessage());

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Index 1 is this message's position in MetadataReflection's descriptor list; the
                // three classes here use indices 1, 2 and 3, so reordering messages there would
                // return the wrong descriptor.
                return MetadataReflection.Descriptor.MessageTypes[1];
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                // The explicit interface member returns the same static descriptor, so code
                // holding only an IMessage reaches the same reflection data.
                return Descriptor;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public AssemblyDefinitionMessage()
        {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public AssemblyDefinitionMessage(AssemblyDefinitionMessage other) : this()
        {
            // Fields are copied one by one. The string and ByteString references are shared, which
            // is harmless because both types are immutable, while the unknown fields get their own
            // clone so later merges into one copy leave the other alone.
            hashAlgorithm_ = other.hashAlgorithm_;
            majorVersion_ = other.majorVersion_;
            minorVersion_ = other.minorVersion_;
            buildNumber_ = other.buildNumber_;
            revisionNumber_ = other.revisionNumber_;
            flags_ = other.flags_;
            publicKey_ = other.publicKey_;
            name_ = other.name_;
            culture_ = other.culture_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public AssemblyDefinitionMessage Clone()
        {
            // Goes through the copy constructor, so the result compares equal to this message but
            // owns a separate unknown-field set.
            return new AssemblyDefinitionMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public AssemblyHashAlgorithm HashAlgorithm
        {
            get
            {
                return hashAlgorithm_;
            }
            set
            {
                // Plain assignment accepts any enum value, including numbers with no named member,
                // which a parse can also produce.
                hashAlgorithm_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint MajorVersion
        {
            get
            {
                return majorVersion_;
            }
            set
            {
                majorVersion_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint MinorVersion
        {
            get
            {
                return minorVersion_;
            }
            set
            {
                minorVersion_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint BuildNumber
        {
            get
            {
                return buildNumber_;
            }
            set
            {
                buildNumber_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint RevisionNumber
        {
            get
            {
                return revisionNumber_;
            }
            set
            {
                revisionNumber_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint Flags
        {
            get
            {
                return flags_;
            }
            set
            {
                flags_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public Google.Protobuf.ByteString PublicKey
        {
            get
            {
                return publicKey_;
            }
            set
            {
                // CheckNotNull throws on null, keeping the non-null rule that the Length checks
                // elsewhere depend on; assign ByteString.Empty to clear the key instead.
                publicKey_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public string Name
        {
            get
            {
                return name_;
            }
            set
            {
                // Null is rejected for the same reason as in PublicKey; an empty string is the way
                // to clear the name.
                name_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public string Culture
        {
            get
            {
                return culture_;
            }
            set
            {
                culture_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            // The as cast turns null or any other type into null, which the typed overload answers
            // with false.
            return Equals(other as AssemblyDefinitionMessage);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(AssemblyDefinitionMessage other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Fields compare by value: string and ByteString equality look at content, so two
            // messages parsed separately from the same bytes are equal.
            if (HashAlgorithm != other.HashAlgorithm) return false;
            if (MajorVersion != other.MajorVersion) return false;
            if (MinorVersion != other.MinorVersion) return false;
            if (BuildNumber != other.BuildNumber) return false;
            if (RevisionNumber != other.RevisionNumber) return false;
            if (Flags != other.Flags) return false;
            if (PublicKey != other.PublicKey) return false;
            if (Name != other.Name) return false;
            if (Culture != other.Culture) return false;
            // The static object.Equals counts two null sets as equal, so messages without unknown
            // fields compare equal; otherwise UnknownFieldSet's own Equals decides.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in only non-default fields, matching how Equals and the wire
            // form treat defaults, so an all-default message always hashes to 1.
            int hash = 1;
            if (HashAlgorithm != AssemblyHashAlgorithm.None) hash ^= HashAlgorithm.GetHashCode();
            if (MajorVersion != 0) hash ^= MajorVersion.GetHashCode();
            if (MinorVersion != 0) hash ^= MinorVersion.GetHashCode();
            if (BuildNumber != 0) hash ^= BuildNumber.GetHashCode();
            if (RevisionNumber != 0) hash ^= RevisionNumber.GetHashCode();
            if (Flags != 0) hash ^= Flags.GetHashCode();
            if (PublicKey.Length != 0) hash ^= PublicKey.GetHashCode();
            if (Name.Length != 0) hash ^= Name.GetHashCode();
            if (Culture.Length != 0) hash ^= Culture.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override string ToString()
        {
            // Formats the message as JSON for diagnostics; the DebuggerDisplay attribute on the
            // class also shows this text.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            // WriteRawMessage hands control back to InternalWriteTo through IBufferMessage, so all
            // of the encoding logic sits in that one method.
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            // Fields go out in field-number order and only when non-default; None counts as the
            // unset enum value, so it is never written.
            if (HashAlgorithm != AssemblyHashAlgorithm.None)
            {
                // Tag 8 is field 1 with varint wire type; the enum is written as its underlying
                // int.
                output.WriteRawTag(8);
                output.WriteEnum((int) HashAlgorithm);
            }
            if (MajorVersion != 0)
            {
                // Tags 16, 24, 32, 40 and 48 are fields 2 to 6 as varints. A MajorVersion of 4
                // therefore writes just two bytes, 16 and then 4.
                output.WriteRawTag(16);
                output.WriteUInt32(MajorVersion);
            }
            if (MinorVersion != 0)
            {
                output.WriteRawTag(24);
                output.WriteUInt32(MinorVersion);
            }
            if (BuildNumber != 0)
            {
                output.WriteRawTag(32);
                output.WriteUInt32(BuildNumber);
            }
            if (RevisionNumber != 0)
            {
                output.WriteRawTag(40);
                output.WriteUInt32(RevisionNumber);
            }
            if (Flags != 0)
            {
                output.WriteRawTag(48);
                output.WriteUInt32(Flags);
            }
            if (PublicKey.Length != 0)
            {
                // Tag 58 is field 7, length-delimited: a varint byte count goes first, then the
                // key bytes.
                output.WriteRawTag(58);
                output.WriteBytes(PublicKey);
            }
            if (Name.Length != 0)
            {
                // Tags 66 and 74 are fields 8 and 9, also length-delimited; the strings are
                // written as UTF-8 after their byte length.
                output.WriteRawTag(66);
                output.WriteString(Name);
            }
            if (Culture.Length != 0)
            {
                output.WriteRawTag(74);
                output.WriteString(Culture);
            }
            if (_unknownFields != null)
            {
                // Unknown fields go after the known ones, so bytes this class did not recognize
                // survive a parse-and-write round trip.
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            // Must agree byte for byte with InternalWriteTo. Every field number is below 16, so
            // each tag fits in one byte, which is the leading 1 in each term.
            int size = 0;
            if (HashAlgorithm != AssemblyHashAlgorithm.None)
            {
                size += 1 + CodedOutputStream.ComputeEnumSize((int) HashAlgorithm);
            }
            if (MajorVersion != 0)
            {
                // ComputeUInt32Size gives the varint length: 1 byte up to 127, 2 up to 16383, and
                // at most 5. A MajorVersion of 300 thus adds 1 + 2 = 3.
                size += 1 + CodedOutputStream.ComputeUInt32Size(MajorVersion);
            }
            if (MinorVersion != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(MinorVersion);
            }
            if (BuildNumber != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(BuildNumber);
            }
            if (RevisionNumber != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(RevisionNumber);
            }
            if (Flags != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(Flags);
            }
            if (PublicKey.Length != 0)
            {
                // The bytes size counts the length prefix plus the data. A 160-byte key needs a
                // 2-byte prefix, since 160 is over 127, so it adds 1 + 2 + 160 = 163.
                size += 1 + CodedOutputStream.ComputeBytesSize(PublicKey);
            }
            if (Name.Length != 0)
            {
                // String size is measured in UTF-8 bytes, not characters; the name "abc" adds 1
                // tag + 1 length + 3 = 5.
                size += 1 + CodedOutputStream.ComputeStringSize(Name);
            }
            if (Culture.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(Culture);
            }
            if (_unknownFields != null)
            {
                // Unknown fields report their own encoded size, tags included, so nothing is added
                // for them here.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(AssemblyDefinitionMessage other)
        {
            // A null source leaves this message as it is and throws nothing.
            if (other == null)
            {
                return;
            }
            // Only non-default source values overwrite, so a merge can never reset a field to zero
            // or empty. Merging MajorVersion 2, MinorVersion 0 into a message holding 1 and 5
            // gives 2 and 5.
            if (other.HashAlgorithm != AssemblyHashAlgorithm.None)
            {
                HashAlgorithm = other.HashAlgorithm;
            }
            if (other.MajorVersion != 0)
            {
                MajorVersion = other.MajorVersion;
            }
            if (other.MinorVersion != 0)
            {
                MinorVersion = other.MinorVersion;
            }
            if (other.BuildNumber != 0)
            {
                BuildNumber = other.BuildNumber;
            }
            if (other.RevisionNumber != 0)
            {
                RevisionNumber = other.RevisionNumber;
            }
            if (other.Flags != 0)
            {
                Flags = other.Flags;
            }
            if (other.PublicKey.Length != 0)
            {
                PublicKey = other.PublicKey;
            }
            if (other.Name.Length != 0)
            {
                Name = other.Name;
            }
            if (other.Culture.Length != 0)
            {
                Culture = other.Culture;
            }
            // Unknown fields from both sides are combined rather than replaced, so neither side's
            // unrecognized data is lost.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            // ReadRawMessage drives InternalMergeFrom; fields already set here stay unless the
            // input carries them.
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            // ReadTag yields 0 at the end of the input, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                // Wire type 4 marks the end of a group; returning here leaves the end-group tag
                // for the caller that opened the group.
                if ((tag & 7) == 4) return;
                switch (tag)
                {
                    // A tag no case matches is kept, not dropped. This includes a known field sent
                    // with another wire type: field 2 as fixed32 arrives as tag 21 and is stored
                    // here, leaving MajorVersion unchanged.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 8:
                    {
                        // The cast keeps any integer read, so enum numbers without a named member
                        // are preserved as they are.
                        HashAlgorithm = (AssemblyHashAlgorithm) input.ReadEnum();
                        break;
                    }
                    case 16:
                    {
                        // Each case only assigns, so if a field appears more than once in the
                        // input, the last value wins.
                        MajorVersion = input.ReadUInt32();
                        break;
                    }
                    case 24:
                    {
                        MinorVersion = input.ReadUInt32();
                        break;
                    }
                    case 32:
                    {
                        BuildNumber = input.ReadUInt32();
                        break;
                    }
                    case 40:
                    {
                        RevisionNumber = input.ReadUInt32();
                        break;
                    }
                    case 48:
                    {
                        Flags = input.ReadUInt32();
                        break;
                    }
                    case 58:
                    {
                        // Tags 58, 66 and 74 are read as length-delimited payloads; the strings
                        // are decoded from UTF-8.
                        PublicKey = input.ReadBytes();
                        break;
                    }
                    case 66:
                    {
                        Name = input.ReadString();
                        break;
                    }
                    case 74:
                    {
                        Culture = input.ReadString();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Unlike the varint fields above, the enclosing type token here travels as fixed32 (wire type
    /// 5), which changes both its tag and its size.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    internal sealed class TypeDefinitionMessage : IMessage<TypeDefinitionMessage>, IMessage, IEquatable<TypeDefinitionMessage>, IDeepCloneable<TypeDefinitionMessage>, IBufferMessage
    {
        private UnknownFieldSet _unknownFields;
        public const int RawNameFieldNumber = 1;
        private string rawName_ = "";
        public const int AttributesFieldNumber = 2;
        private uint attributes_;
        /// <summary>
        /// Field 3 with fixed32 wire type gives tag 3*8+5 = 29, the value used when writing and
        /// when reading.
        /// </summary>
        public const int EnclosingTypeTokenFieldNumber = 3;
        private uint enclosingTypeToken_;

        /// <summary>
        /// Gets the parser.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<TypeDefinitionMessage> Parser { get { return _parser; } }
        private static readonly MessageParser<TypeDefinitionMessage> _parser = new MessageParser<TypeDefinitionMessage>(() => new TypeDefinitionMessage());

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Index 2 in MetadataReflection's descriptor list must stay this message's
                // position.
                return MetadataReflection.Descriptor.MessageTypes[2];
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return Descriptor;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeDefinitionMessage()
        {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeDefinitionMessage(TypeDefinitionMessage other) : this()
        {
            // The name reference is shared, which is harmless for an immutable string; the unknown
            // fields are cloned so each copy owns its own set.
            rawName_ = other.rawName_;
            attributes_ = other.attributes_;
            enclosingTypeToken_ = other.enclosingTypeToken_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeDefinitionMessage Clone()
        {
            return new TypeDefinitionMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public string RawName
        {
            get
            {
                return rawName_;
            }
            set
            {
                // Null is rejected so the Length checks in hashing, sizing and merging never meet
                // null; use an empty string to clear the name.
                rawName_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint Attributes
        {
            get
            {
                return attributes_;
            }
            set
            {
                attributes_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint EnclosingTypeToken
        {
            get
            {
                return enclosingTypeToken_;
            }
            set
            {
                enclosingTypeToken_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as TypeDefinitionMessage);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(TypeDefinitionMessage other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // String inequality compares content ordinally, so names that differ only in case are
            // different messages.
            if (RawName != other.RawName) return false;
            if (Attributes != other.Attributes) return false;
            if (EnclosingTypeToken != other.EnclosingTypeToken) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // Only non-default fields are XORed into the starting value 1, so hashes stay
            // consistent with Equals.
            int hash = 1;
            if (RawName.Length != 0) hash ^= RawName.GetHashCode();
            if (Attributes != 0) hash ^= Attributes.GetHashCode();
            if (EnclosingTypeToken != 0) hash ^= EnclosingTypeToken.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (RawName.Length != 0)
            {
                // Tag 10 is field 1, length-delimited, followed by the UTF-8 byte count and the
                // bytes.
                output.WriteRawTag(10);
                output.WriteString(RawName);
            }
            if (Attributes != 0)
            {
                // Tag 16 is field 2 as a varint, so small attribute values take one byte after the
                // tag.
                output.WriteRawTag(16);
                output.WriteUInt32(Attributes);
            }
            if (EnclosingTypeToken != 0)
            {
                // Fixed32 writes exactly four little-endian bytes whatever the value, unlike the
                // varint used for Attributes.
                output.WriteRawTag(29);
                output.WriteFixed32(EnclosingTypeToken);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (RawName.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(RawName);
            }
            if (Attributes != 0)
            {
                size += 1 + CodedOutputStream.ComputeUInt32Size(Attributes);
            }
            if (EnclosingTypeToken != 0)
            {
                // A fixed32 always takes 4 bytes after its 1-byte tag, so any non-zero token adds
                // 5: a token of 1 costs 5 bytes, where a varint would have cost 2.
                size += 1 + 4;
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(TypeDefinitionMessage other)
        {
            if (other == null)
            {
                return;
            }
            if (other.RawName.Length != 0)
            {
                RawName = other.RawName;
            }
            if (other.Attributes != 0)
            {
                Attributes = other.Attributes;
            }
            // A zero token in the source counts as unset and does not overwrite the token already
            // held.
            if (other.EnclosingTypeToken != 0)
            {
                EnclosingTypeToken = other.EnclosingTypeToken;
            }
            // Unknown fields from the source are added to this message's own set rather than
            // replacing it.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                // Stops at an end-group marker (wire type 4) so an enclosing group parse can
                // continue from there.
                if ((tag & 7) == 4) return;
                switch (tag)
                {
                    // A token sent as a varint would arrive as tag 24, not 29, and land here in
                    // unknown fields, leaving EnclosingTypeToken at 0.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10:
                    {
                        RawName = input.ReadString();
                        break;
                    }
                    case 16:
                    {
                        Attributes = input.ReadUInt32();
                        break;
                    }
                    case 29:
                    {
                        // ReadFixed32 takes exactly four bytes, matching WriteFixed32 on the
                        // writing side.
                        EnclosingTypeToken = input.ReadFixed32();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pairs a raw name with a resolution scope token; as in TypeDefinitionMessage, the token is
    /// fixed32 on the wire, not a varint.
    /// </summary>
    [DebuggerDisplay("{ToString(),nq}")]
    internal sealed class TypeReferenceMessage : IMessage<TypeReferenceMessage>, IMessage, IEquatable<TypeReferenceMessage>, IDeepCloneable<TypeReferenceMessage>, IBufferMessage
    {
        private UnknownFieldSet _unknownFields;
        public const int RawNameFieldNumber = 1;
        private string rawName_ = "";
        /// <summary>
        /// Field 2 with fixed32 wire type gives tag 2*8+5 = 21.
        /// </summary>
        public const int ResolutionScopeTokenFieldNumber = 2;
        private uint resolutionScopeToken_;

        /// <summary>
        /// Gets the parser.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageParser<TypeReferenceMessage> Parser { get { return _parser; } }
        private static readonly MessageParser<TypeReferenceMessage> _parser = new MessageParser<TypeReferenceMessage>(() => new TypeReferenceMessage());

        /// <summary>
        /// Gets the descriptor.
        /// </summary>
        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get
            {
                // Index 3 in MetadataReflection's descriptor list must stay this message's
                // position.
                return MetadataReflection.Descriptor.MessageTypes[3];
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get
            {
                return Descriptor;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeReferenceMessage()
        {
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeReferenceMessage(TypeReferenceMessage other) : this()
        {
            // The immutable string is shared and the unknown fields are cloned, so the copy can be
            // merged into without touching the original.
            rawName_ = other.rawName_;
            resolutionScopeToken_ = other.resolutionScopeToken_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public TypeReferenceMessage Clone()
        {
            return new TypeReferenceMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public string RawName
        {
            get
            {
                return rawName_;
            }
            set
            {
                // Rejecting null keeps the Length checks below safe from null; an empty name
                // counts as unset.
                rawName_ = ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public uint ResolutionScopeToken
        {
            get
            {
                return resolutionScopeToken_;
            }
            set
            {
                resolutionScopeToken_ = value;
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as TypeReferenceMessage);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public bool Equals(TypeReferenceMessage other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (RawName != other.RawName) return false;
            if (ResolutionScopeToken != other.ResolutionScopeToken) return false;
            // Two null unknown-field sets count as equal through the static object.Equals.
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            // An all-default message hashes to 1; each non-default field is XORed in.
            int hash = 1;
            if (RawName.Length != 0) hash ^= RawName.GetHashCode();
            if (ResolutionScopeToken != 0) hash ^= ResolutionScopeToken.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (RawName.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(RawName);
            }
            if (ResolutionScopeToken != 0)
            {
                // Tag 21 writes the scope token as four little-endian bytes.
                output.WriteRawTag(21);
                output.WriteFixed32(ResolutionScopeToken);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (RawName.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(RawName);
            }
            if (ResolutionScopeToken != 0)
            {
                // Any non-zero token costs a fixed 1 + 4 = 5 bytes, matching the fixed32 write
                // above.
                size += 1 + 4;
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(TypeReferenceMessage other)
        {
            if (other == null)
            {
                return;
            }
            if (other.RawName.Length != 0)
            {
                RawName = other.RawName;
            }
            // Only a non-zero source token overwrites, so a merge cannot clear the token held
            // here.
            if (other.ResolutionScopeToken != 0)
            {
                ResolutionScopeToken = other.ResolutionScopeToken;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode, GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            // The loop ends when ReadTag returns 0 at the end of the input.
            while ((tag = input.ReadTag()) != 0)
            {
                // Wire type 4 ends a group; returning leaves the rest of the input to the
                // enclosing parse.
                if ((tag & 7) == 4) return;
                switch (tag)
                {
                    // Unmatched tags, such as field 2 sent as a varint (tag 16), are kept in
                    // unknown fields instead of setting ResolutionScopeToken.
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10:
                    {
                        RawName = input.ReadString();
                        break;
                    }
                    case 21:
                    {
                        // Reads the four bytes written by WriteFixed32; if the tag appears more
                        // than once, the last value wins.
                        ResolutionScopeToken = input.ReadFixed32();
                        break;
                    }
                }
            }
        }
    }

}
