/*
 * Holds one element of a metadata signature as a Protocol Buffers message and turns it back into
 * the program's SignatureElement objects. The element is a oneof of twelve cases, stored as one
 * object field plus a case enum, so setting any case property replaces whichever case was set
 * before. ToSignatureElement switches on the active case and builds the matching element,
 * recursing into nested messages for pointer, by-reference, array, generic-instance,
 * function-pointer and modifier elements, and decoding tokens through MetadataSerialization. The
 * other members handle cloning, equality, sizing, writing and parsing, all driven by the same case
 * enum, while fields with unrecognized tags are kept so they survive a parse and a re-write.
 */
using System;
using System.Linq;
using System.Reflection.Metadata;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.WellKnownTypes;
using WelvoTec.Foundation.Data.Metadata.Serialization;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace WelvoTec.Foundation.Data.Metadata.Signatures.Serialization {
    /// <summary>
    /// The debugger shows the JSON diagnostic text from ToString instead of the type name, which
    /// makes the active oneof case visible while stepping.
    /// </summary>
    [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
    internal sealed class SignatureElementMessage : pb::IMessage<SignatureElementMessage>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Collects every field whose tag the parser does not recognize, so a message read and
        /// written again keeps them; it stays null until such a field is met, and null is treated
        /// as empty by equality, hashing, sizing and writing.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>Field number for the "primitive_type" field.</summary>
        public const int PrimitiveTypeFieldNumber = 1;

        /// <summary>Field number for the "pointer_type" field.</summary>
        public const int PointerTypeFieldNumber = 2;

        /// <summary>Field number for the "by_reference_type" field.</summary>
        public const int ByReferenceTypeFieldNumber = 3;

        /// <summary>Field number for the "value_type" field.</summary>
        public const int ValueTypeFieldNumber = 4;

        /// <summary>Field number for the "class_type" field.</summary>
        public const int ClassTypeFieldNumber = 5;

        /// <summary>Field number for the "generic_type_parameter" field.</summary>
        public const int GenericTypeParameterFieldNumber = 6;

        /// <summary>Field number for the "generic_method_parameter" field.</summary>
        public const int GenericMethodParameterFieldNumber = 7;

        /// <summary>Field number for the "array_type" field.</summary>
        public const int ArrayTypeFieldNumber = 8;

        /// <summary>Field number for the "generic_type_instance" field.</summary>
        public const int GenericTypeInstanceFieldNumber = 9;

        /// <summary>Field number for the "function_pointer_type" field.</summary>
        public const int FunctionPointerTypeFieldNumber = 10;

        /// <summary>Field number for the "sz_array_type" field.</summary>
        public const int SzArrayTypeFieldNumber = 11;

        /// <summary>Field number for the "custom_modifier" field.</summary>
        public const int CustomModifierFieldNumber = 12;

        /// <summary>
        /// Holds the value of whichever oneof case is active; its runtime type always matches
        /// subTypeCase_ because only the case property setters and ClearSubType assign the two
        /// fields, and they assign both together.
        /// </summary>
        private object subType_;
        /// <summary>Enum of possible cases for the "Sub Type" oneof.</summary>
        public enum SubTypeOneofCase
        {
            /// <summary>
            /// None is the default for a new message and means no case is set; each other member's
            /// value equals the protobuf field number of its case, so casting a case to int gives
            /// the field number.
            /// </summary>
            None = 0,
            PrimitiveType = 1,
            PointerType = 2,
            ByReferenceType = 3,
            ValueType = 4,
            ClassType = 5,
            GenericTypeParameter = 6,
            GenericMethodParameter = 7,
            ArrayType = 8,
            GenericTypeInstance = 9,
            FunctionPointerType = 10,
            SzArrayType = 11,
            CustomModifier = 12,
        }
        /// <summary>
        /// Discriminator read by every case getter: a getter returns subType_ only when this field
        /// names its own case, otherwise null.
        /// </summary>
        private SubTypeOneofCase subTypeCase_;

        /// <summary>
        /// Builds the domain element for the active case; nested cases call back into this method
        /// on their child messages, so a deep signature such as a pointer to an array of a generic
        /// instance is rebuilt depth first.
        /// </summary>
        public SignatureElement ToSignatureElement()
        {
            switch (this.SubTypeCase)
            {
                case SignatureElementMessage.SubTypeOneofCase.PrimitiveType:
                    return this.ToPrimitiveTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.PointerType:
                    return this.ToPointerTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.ByReferenceType:
                    return this.ToByReferenceTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.ValueType:
                    return this.ToValueTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.ClassType:
                    return this.ToClassTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.GenericTypeParameter:
                    return this.ToGenericTypeParameterElement();
                case SignatureElementMessage.SubTypeOneofCase.GenericMethodParameter:
                    return this.ToGenericMethodParameterElement();
                case SignatureElementMessage.SubTypeOneofCase.ArrayType:
                    return this.ToArrayTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.GenericTypeInstance:
                    return this.ToGenericTypeInstanceElement();
                case SignatureElementMessage.SubTypeOneofCase.FunctionPointerType:
                    return this.ToFunctionPointerTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.SzArrayType:
                    return this.ToSZArrayTypeElement();
                case SignatureElementMessage.SubTypeOneofCase.CustomModifier:
                    return this.ToCustomModifierElement();
                // Reached only for None, that is a message with no case set, such as a freshly
                // constructed or cleared one, or one parsed from input that carried none of the
                // twelve fields.
                default:
                    throw new InvalidOperationException($"Invalid subtype '{this.SubTypeCase}'.");
            }
        }

        private PrimitiveTypeElement ToPrimitiveTypeElement()
        {
            // The type code is narrowed to a byte and then reinterpreted as the
            // System.Reflection.Metadata primitive type code, so the serialized numbers must use
            // the same values as that enum.
            return new PrimitiveTypeElement((System.Reflection.Metadata.PrimitiveTypeCode)(byte)this.PrimitiveType.TypeCode);
        }

        private PointerTypeElement ToPointerTypeElement()
        {
            // The pointed-to type is a nested element message and is converted recursively before
            // the pointer element wraps it.
            return new PointerTypeElement(this.PointerType.Type.ToSignatureElement());
        }

        private ByReferenceTypeElement ToByReferenceTypeElement()
        {
            return new ByReferenceTypeElement(this.ByReferenceType.Type.ToSignatureElement());
        }

        private ValueTypeElement ToValueTypeElement()
        {
            // The type token is not used raw: MetadataSerialization.ConvertToken turns the
            // serialized form into the handle the element constructor expects, and class types
            // below take the same path.
            return new ValueTypeElement(MetadataSerialization.ConvertToken(this.ValueType.TypeToken));
        }

        private ClassTypeElement ToClassTypeElement()
        {
            return new ClassTypeElement(MetadataSerialization.ConvertToken(this.ClassType.TypeToken));
        }

        private GenericTypeParameterElement ToGenericTypeParameterElement()
        {
            // The checked conversion throws OverflowException instead of wrapping when the stored
            // index is outside the int range, so a corrupt index fails loudly rather than becoming
            // a negative parameter position.
            return new GenericTypeParameterElement(checked((int)this.GenericTypeParameter.Index));
        }

        private GenericMethodParameterElement ToGenericMethodParameterElement()
        {
            // Same checked narrowing as for type parameters; the two element kinds differ only in
            // whether the index refers to the type's or the method's generic parameters.
            return new GenericMethodParameterElement(checked((int)this.GenericMethodParameter.Index));
        }

        private ArrayTypeElement ToArrayTypeElement()
        {
            ArrayTypeMessage arrayType = this.ArrayType;
            // Rank and every size are narrowed with checked casts, so a size of 3000000000 throws
            // OverflowException instead of becoming negative; sizes are converted lazily through
            // Select, so that exception surfaces only when the element or a later caller
            // enumerates them, while lower bounds are passed through unchanged.
            return new ArrayTypeElement(arrayType.ElementType.ToSignatureElement(), checked((int)arrayType.Rank), arrayType.Sizes.Select((uint s) => checked((int)s)), arrayType.LowerBounds);
        }

        private GenericTypeInstanceElement ToGenericTypeInstanceElement()
        {
            GenericTypeInstanceMessage genericTypeInstance = this.GenericTypeInstance;
            // The generic type definition and each type argument are nested element messages
            // converted recursively; the arguments go through a lazy Select, so their conversion
            // and any error it throws happen only when the sequence is enumerated.
            return new GenericTypeInstanceElement(genericTypeInstance.GenericType.ToSignatureElement(), genericTypeInstance.TypeArguments.Select((SignatureElementMessage a) => a.ToSignatureElement()));
        }

        private FunctionPointerTypeElement ToFunctionPointerTypeElement()
        {
            // The nested signature message can decode to more than one signature kind; the
            // explicit cast throws InvalidCastException if the decoded signature is not a
            // MethodSignature.
            return new FunctionPointerTypeElement((MethodSignature)this.FunctionPointerType.Signature.ToSignature());
        }

        private SZArrayTypeElement ToSZArrayTypeElement()
        {
            // A single-dimension zero-based array needs only its element type, unlike the general
            // array case, which also carries rank, sizes and lower bounds.
            return new SZArrayTypeElement(this.SzArrayType.ElementType.ToSignatureElement());
        }

        private CustomModifierElement ToCustomModifierElement()
        {
            CustomModifierMessage customModifier = this.CustomModifier;
            // The modifier token is decoded like the class and value type tokens, the modified
            // element is converted recursively, and the Required flag tells the element whether
            // this is a required or an optional modifier.
            return new CustomModifierElement(MetadataSerialization.ConvertToken(customModifier.ModifierToken), customModifier.UnmodifiedElement.ToSignatureElement(), customModifier.Required);
        }

        /// <summary>
        /// One shared parser for all callers; its factory gives each parse a new empty message, so
        /// parsed instances never share state.
        /// </summary>
        private static readonly pb::MessageParser<SignatureElementMessage> _parser = new pb::MessageParser<SignatureElementMessage>(() => new SignatureElementMessage());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<SignatureElementMessage> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // Looks the descriptor up by position in the generated file descriptor's message list,
            // so it depends on this message keeping its place in that list.
            get { return MetadataSignaturesReflection.Descriptor.MessageTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SignatureElementMessage() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SignatureElementMessage(SignatureElementMessage other) : this() {
            // Deep copy: only the active case is cloned, and a source with no case leaves this
            // copy at None, so the copy never shares a nested message with the source.
            switch (other.SubTypeCase) {
                case SubTypeOneofCase.PrimitiveType:
                    PrimitiveType = other.PrimitiveType.Clone();
                    break;
                case SubTypeOneofCase.PointerType:
                    PointerType = other.PointerType.Clone();
                    break;
                case SubTypeOneofCase.ByReferenceType:
                    ByReferenceType = other.ByReferenceType.Clone();
                    break;
                case SubTypeOneofCase.ValueType:
                    ValueType = other.ValueType.Clone();
                    break;
                case SubTypeOneofCase.ClassType:
                    ClassType = other.ClassType.Clone();
                    break;
                case SubTypeOneofCase.GenericTypeParameter:
                    GenericTypeParameter = other.GenericTypeParameter.Clone();
                    break;
                case SubTypeOneofCase.GenericMethodParameter:
                    GenericMethodParameter = other.GenericMethodParameter.Clone();
                    break;
                case SubTypeOneofCase.ArrayType:
                    ArrayType = other.ArrayType.Clone();
                    break;
                case SubTypeOneofCase.GenericTypeInstance:
                    GenericTypeInstance = other.GenericTypeInstance.Clone();
                    break;
                case SubTypeOneofCase.FunctionPointerType:
                    FunctionPointerType = other.FunctionPointerType.Clone();
                    break;
                case SubTypeOneofCase.SzArrayType:
                    SzArrayType = other.SzArrayType.Clone();
                    break;
                case SubTypeOneofCase.CustomModifier:
                    CustomModifier = other.CustomModifier.Clone();
                    break;
            }

            // The unknown fields are copied too, so a clone writes the same bytes as its source.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SignatureElementMessage Clone() {
            // Goes through the copy constructor, so the result shares no nested message with this
            // one and later edits to either side stay separate.
            return new SignatureElementMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public PrimitiveTypeMessage PrimitiveType {
            // Returns null whenever another case, or none, is active, even though subType_ may
            // hold a different message; every case getter below follows this pattern.
            get { return subTypeCase_ == SubTypeOneofCase.PrimitiveType ? (PrimitiveTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                // Assigning null clears the oneof whatever case was active: setting ClassType and
                // then PointerType = null leaves the case at None and the class type message gone.
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.PrimitiveType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public PointerTypeMessage PointerType {
            get { return subTypeCase_ == SubTypeOneofCase.PointerType ? (PointerTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.PointerType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ByReferenceTypeMessage ByReferenceType {
            get { return subTypeCase_ == SubTypeOneofCase.ByReferenceType ? (ByReferenceTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ByReferenceType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ValueTypeMessage ValueType {
            get { return subTypeCase_ == SubTypeOneofCase.ValueType ? (ValueTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ValueType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ClassTypeMessage ClassType {
            get { return subTypeCase_ == SubTypeOneofCase.ClassType ? (ClassTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ClassType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GenericTypeParameterMessage GenericTypeParameter {
            get { return subTypeCase_ == SubTypeOneofCase.GenericTypeParameter ? (GenericTypeParameterMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.GenericTypeParameter;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GenericMethodParameterMessage GenericMethodParameter {
            get { return subTypeCase_ == SubTypeOneofCase.GenericMethodParameter ? (GenericMethodParameterMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.GenericMethodParameter;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public ArrayTypeMessage ArrayType {
            get { return subTypeCase_ == SubTypeOneofCase.ArrayType ? (ArrayTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ArrayType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public GenericTypeInstanceMessage GenericTypeInstance {
            get { return subTypeCase_ == SubTypeOneofCase.GenericTypeInstance ? (GenericTypeInstanceMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.GenericTypeInstance;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public FunctionPointerTypeMessage FunctionPointerType {
            get { return subTypeCase_ == SubTypeOneofCase.FunctionPointerType ? (FunctionPointerTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.FunctionPointerType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SzArrayTypeMessage SzArrayType {
            get { return subTypeCase_ == SubTypeOneofCase.SzArrayType ? (SzArrayTypeMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.SzArrayType;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public CustomModifierMessage CustomModifier {
            get { return subTypeCase_ == SubTypeOneofCase.CustomModifier ? (CustomModifierMessage) subType_ : null; }
            set {
                subType_ = value;
                subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.CustomModifier;
            }
        }

        /// <summary>Gets which Sub Type oneof is set and returns an enum indicating the field's name.</summary>
        /// <returns>Enum indicating the field that was set, or `None` if none were set.</returns>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public SubTypeOneofCase SubTypeCase {
            // Read by ToSignatureElement, the copy constructor and MergeFrom to decide which
            // nested message matters.
            get { return subTypeCase_; }
        }

        /// <summary>Clears the current Sub Type oneof.</summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void ClearSubType() {
            // Resets both fields together so that subType_ cannot keep a stale value under a None
            // case.
            subTypeCase_ = SubTypeOneofCase.None;
            subType_ = null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            return Equals(other as SignatureElementMessage);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(SignatureElementMessage other) {
            // Null is never equal, and comparing with itself short-circuits before any field is
            // checked.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Because getters return null for inactive cases, these comparisons in effect compare
            // only the active case's value; two messages with different active cases fail at the
            // first case whose getter is non-null on one side.
            if (!object.Equals(PrimitiveType, other.PrimitiveType)) return false;
            if (!object.Equals(PointerType, other.PointerType)) return false;
            if (!object.Equals(ByReferenceType, other.ByReferenceType)) return false;
            if (!object.Equals(ValueType, other.ValueType)) return false;
            if (!object.Equals(ClassType, other.ClassType)) return false;
            if (!object.Equals(GenericTypeParameter, other.GenericTypeParameter)) return false;
            if (!object.Equals(GenericMethodParameter, other.GenericMethodParameter)) return false;
            if (!object.Equals(ArrayType, other.ArrayType)) return false;
            if (!object.Equals(GenericTypeInstance, other.GenericTypeInstance)) return false;
            if (!object.Equals(FunctionPointerType, other.FunctionPointerType)) return false;
            if (!object.Equals(SzArrayType, other.SzArrayType)) return false;
            if (!object.Equals(CustomModifier, other.CustomModifier)) return false;
            // The case check still matters when both sides are None, or when the active values
            // compare equal, so the result depends on the case as well as the value.
            if (SubTypeCase != other.SubTypeCase) return false;
            // Unknown fields take part in equality, so two messages with the same case and value
            // but different unrecognized fields are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            // At most one of the checks below adds anything, because only the active case
            // contributes its value's hash.
            int hash = 1;
            if (subTypeCase_ == SubTypeOneofCase.PrimitiveType) hash ^= PrimitiveType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.PointerType) hash ^= PointerType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.ByReferenceType) hash ^= ByReferenceType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.ValueType) hash ^= ValueType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.ClassType) hash ^= ClassType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeParameter) hash ^= GenericTypeParameter.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.GenericMethodParameter) hash ^= GenericMethodParameter.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.ArrayType) hash ^= ArrayType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeInstance) hash ^= GenericTypeInstance.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.FunctionPointerType) hash ^= FunctionPointerType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.SzArrayType) hash ^= SzArrayType.GetHashCode();
            if (subTypeCase_ == SubTypeOneofCase.CustomModifier) hash ^= CustomModifier.GetHashCode();
            // The case number is mixed in so that, for example, value and class type messages with
            // equal hashes still tend to hash differently; a message with no case hashes to 1 plus
            // any unknown-field contribution.
            hash ^= (int) subTypeCase_;
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            // Produces JSON text for diagnostics, which is also what the debugger display shows.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // Hands the work to the library, which calls back into InternalWriteTo.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Writes only the active case. Each tag is the field number shifted left by three with
            // wire type 2 for a length-delimited message: field 1 gives 10 and field 12 gives 12 ×
            // 8 + 2 = 98.
            if (subTypeCase_ == SubTypeOneofCase.PrimitiveType) {
                output.WriteRawTag(10);
                output.WriteMessage(PrimitiveType);
            }
            if (subTypeCase_ == SubTypeOneofCase.PointerType) {
                output.WriteRawTag(18);
                output.WriteMessage(PointerType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ByReferenceType) {
                output.WriteRawTag(26);
                output.WriteMessage(ByReferenceType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ValueType) {
                output.WriteRawTag(34);
                output.WriteMessage(ValueType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ClassType) {
                output.WriteRawTag(42);
                output.WriteMessage(ClassType);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeParameter) {
                output.WriteRawTag(50);
                output.WriteMessage(GenericTypeParameter);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericMethodParameter) {
                output.WriteRawTag(58);
                output.WriteMessage(GenericMethodParameter);
            }
            if (subTypeCase_ == SubTypeOneofCase.ArrayType) {
                output.WriteRawTag(66);
                output.WriteMessage(ArrayType);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeInstance) {
                output.WriteRawTag(74);
                output.WriteMessage(GenericTypeInstance);
            }
            if (subTypeCase_ == SubTypeOneofCase.FunctionPointerType) {
                output.WriteRawTag(82);
                output.WriteMessage(FunctionPointerType);
            }
            if (subTypeCase_ == SubTypeOneofCase.SzArrayType) {
                output.WriteRawTag(90);
                output.WriteMessage(SzArrayType);
            }
            if (subTypeCase_ == SubTypeOneofCase.CustomModifier) {
                output.WriteRawTag(98);
                output.WriteMessage(CustomModifier);
            }
            // Unknown fields are written after the known case, so a re-serialized message keeps
            // them, though they may move relative to where they first appeared.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // The total must match what InternalWriteTo emits, since the library relies on this
            // size when writing a length-delimited message.
            int size = 0;
            if (subTypeCase_ == SubTypeOneofCase.PrimitiveType) {
                // Each tag from 10 to 98 is below 128 and so fits in a one-byte varint, hence the
                // constant 1; the library adds the length prefix and the nested message body.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrimitiveType);
            }
            if (subTypeCase_ == SubTypeOneofCase.PointerType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(PointerType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ByReferenceType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ByReferenceType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ValueType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ValueType);
            }
            if (subTypeCase_ == SubTypeOneofCase.ClassType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ClassType);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeParameter) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GenericTypeParameter);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericMethodParameter) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GenericMethodParameter);
            }
            if (subTypeCase_ == SubTypeOneofCase.ArrayType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(ArrayType);
            }
            if (subTypeCase_ == SubTypeOneofCase.GenericTypeInstance) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GenericTypeInstance);
            }
            if (subTypeCase_ == SubTypeOneofCase.FunctionPointerType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(FunctionPointerType);
            }
            if (subTypeCase_ == SubTypeOneofCase.SzArrayType) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(SzArrayType);
            }
            if (subTypeCase_ == SubTypeOneofCase.CustomModifier) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(CustomModifier);
            }
            // Adds the bytes of any preserved unknown fields, matching the write step above.
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(SignatureElementMessage other) {
            // Merging null is a no-op rather than an error.
            if (other == null) {
                return;
            }
            // If the other message has a different active case, this case's getter returns null, a
            // new empty message is set, and the old case is replaced; if both share a case, the
            // nested messages are merged field by field; if the other has no case, only unknown
            // fields are merged.
            switch (other.SubTypeCase) {
                case SubTypeOneofCase.PrimitiveType:
                    // Creating the nested message before merging is what switches this message's
                    // case to match the other's.
                    if (PrimitiveType == null) {
                        PrimitiveType = new PrimitiveTypeMessage();
                    }
                    PrimitiveType.MergeFrom(other.PrimitiveType);
                    break;
                case SubTypeOneofCase.PointerType:
                    if (PointerType == null) {
                        PointerType = new PointerTypeMessage();
                    }
                    PointerType.MergeFrom(other.PointerType);
                    break;
                case SubTypeOneofCase.ByReferenceType:
                    if (ByReferenceType == null) {
                        ByReferenceType = new ByReferenceTypeMessage();
                    }
                    ByReferenceType.MergeFrom(other.ByReferenceType);
                    break;
                case SubTypeOneofCase.ValueType:
                    if (ValueType == null) {
                        ValueType = new ValueTypeMessage();
                    }
                    ValueType.MergeFrom(other.ValueType);
                    break;
                case SubTypeOneofCase.ClassType:
                    if (ClassType == null) {
                        ClassType = new ClassTypeMessage();
                    }
                    ClassType.MergeFrom(other.ClassType);
                    break;
                case SubTypeOneofCase.GenericTypeParameter:
                    if (GenericTypeParameter == null) {
                        GenericTypeParameter = new GenericTypeParameterMessage();
                    }
                    GenericTypeParameter.MergeFrom(other.GenericTypeParameter);
                    break;
                case SubTypeOneofCase.GenericMethodParameter:
                    if (GenericMethodParameter == null) {
                        GenericMethodParameter = new GenericMethodParameterMessage();
                    }
                    GenericMethodParameter.MergeFrom(other.GenericMethodParameter);
                    break;
                case SubTypeOneofCase.ArrayType:
                    if (ArrayType == null) {
                        ArrayType = new ArrayTypeMessage();
                    }
                    ArrayType.MergeFrom(other.ArrayType);
                    break;
                case SubTypeOneofCase.GenericTypeInstance:
                    if (GenericTypeInstance == null) {
                        GenericTypeInstance = new GenericTypeInstanceMessage();
                    }
                    GenericTypeInstance.MergeFrom(other.GenericTypeInstance);
                    break;
                case SubTypeOneofCase.FunctionPointerType:
                    if (FunctionPointerType == null) {
                        FunctionPointerType = new FunctionPointerTypeMessage();
                    }
                    FunctionPointerType.MergeFrom(other.FunctionPointerType);
                    break;
                case SubTypeOneofCase.SzArrayType:
                    if (SzArrayType == null) {
                        SzArrayType = new SzArrayTypeMessage();
                    }
                    SzArrayType.MergeFrom(other.SzArrayType);
                    break;
                case SubTypeOneofCase.CustomModifier:
                    if (CustomModifier == null) {
                        CustomModifier = new CustomModifierMessage();
                    }
                    CustomModifier.MergeFrom(other.CustomModifier);
                    break;
            }

            // Unknown fields from both messages are combined, so neither side's unrecognized data
            // is lost.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // The library drives the read and calls back into InternalMergeFrom.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // A tag of 0 means the end of input, or of the current length-limited nested message,
            // and ends the loop.
            while ((tag = input.ReadTag()) != 0) {
                // Wire type 4 marks the end of a group; returning here lets an enclosing group
                // reader take over instead of treating the tag as a field.
                if ((tag & 7) == 4) {
                    // Abort on any end group tag.
                    return;
                }
                // Tags are matched whole, field number and wire type together, so a known field
                // number arriving with an unexpected wire type falls through to the unknown-field
                // branch.
                switch(tag) {
                    default:
                        // Anything unrecognized is kept rather than skipped, so it round-trips
                        // through WriteTo.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    case 10: {
                        PrimitiveTypeMessage value = new PrimitiveTypeMessage();
                        // When the same case is already active, its current content is merged in
                        // first, so a field that appears twice on the wire is merged rather than
                        // replaced; a different active case is replaced outright.
                        if (subTypeCase_ == SubTypeOneofCase.PrimitiveType) {
                            value.MergeFrom(PrimitiveType);
                        }
                        // Reads the length-delimited body into the new message, merging on top of
                        // any content copied in above.
                        input.ReadMessage(value);
                        // Assigning through the property sets the case at the same time as the
                        // value; every other case below follows the same build, merge, read,
                        // assign order.
                        PrimitiveType = value;
                        break;
                    }
                    case 18: {
                        PointerTypeMessage value = new PointerTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.PointerType) {
                            value.MergeFrom(PointerType);
                        }
                        input.ReadMessage(value);
                        PointerType = value;
                        break;
                    }
                    case 26: {
                        ByReferenceTypeMessage value = new ByReferenceTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.ByReferenceType) {
                            value.MergeFrom(ByReferenceType);
                        }
                        input.ReadMessage(value);
                        ByReferenceType = value;
                        break;
                    }
                    case 34: {
                        ValueTypeMessage value = new ValueTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.ValueType) {
                            value.MergeFrom(ValueType);
                        }
                        input.ReadMessage(value);
                        ValueType = value;
                        break;
                    }
                    case 42: {
                        ClassTypeMessage value = new ClassTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.ClassType) {
                            value.MergeFrom(ClassType);
                        }
                        input.ReadMessage(value);
                        ClassType = value;
                        break;
                    }
                    case 50: {
                        GenericTypeParameterMessage value = new GenericTypeParameterMessage();
                        if (subTypeCase_ == SubTypeOneofCase.GenericTypeParameter) {
                            value.MergeFrom(GenericTypeParameter);
                        }
                        input.ReadMessage(value);
                        GenericTypeParameter = value;
                        break;
                    }
                    case 58: {
                        GenericMethodParameterMessage value = new GenericMethodParameterMessage();
                        if (subTypeCase_ == SubTypeOneofCase.GenericMethodParameter) {
                            value.MergeFrom(GenericMethodParameter);
                        }
                        input.ReadMessage(value);
                        GenericMethodParameter = value;
                        break;
                    }
                    case 66: {
                        ArrayTypeMessage value = new ArrayTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.ArrayType) {
                            value.MergeFrom(ArrayType);
                        }
                        input.ReadMessage(value);
                        ArrayType = value;
                        break;
                    }
                    case 74: {
                        GenericTypeInstanceMessage value = new GenericTypeInstanceMessage();
                        if (subTypeCase_ == SubTypeOneofCase.GenericTypeInstance) {
                            value.MergeFrom(GenericTypeInstance);
                        }
                        input.ReadMessage(value);
                        GenericTypeInstance = value;
                        break;
                    }
                    case 82: {
                        FunctionPointerTypeMessage value = new FunctionPointerTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.FunctionPointerType) {
                            value.MergeFrom(FunctionPointerType);
                        }
                        input.ReadMessage(value);
                        FunctionPointerType = value;
                        break;
                    }
                    case 90: {
                        SzArrayTypeMessage value = new SzArrayTypeMessage();
                        if (subTypeCase_ == SubTypeOneofCase.SzArrayType) {
                            value.MergeFrom(SzArrayType);
                        }
                        input.ReadMessage(value);
                        SzArrayType = value;
                        break;
                    }
                    case 98: {
                        CustomModifierMessage value = new CustomModifierMessage();
                        if (subTypeCase_ == SubTypeOneofCase.CustomModifier) {
                            value.MergeFrom(CustomModifier);
                        }
                        input.ReadMessage(value);
                        CustomModifier = value;
                        break;
                    }
                }
            }
        }
    }
}
