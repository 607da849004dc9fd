using System;
using System.CodeDom.Compiler;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace WelvoTec.Foundation.Session.Serialization;

#region Messages

/// <summary>
///     Wire message corresponding to <see cref="IISItemSelector" />.
/// </summary>
[global::System.Diagnostics.DebuggerDisplay("{ToString(),nq}")]
internal sealed class IISItemSelectorMessage : IMessage<IISItemSelectorMessage>, IBufferMessage
{
    private static readonly MessageParser<IISItemSelectorMessage> _parser =
        new MessageParser<IISItemSelectorMessage>(() => new IISItemSelectorMessage());

    /// <summary>
    /// Returns an abstract <see cref="IISItemSelector"/> implementation that is represensted by this message instance.
    /// </summary>
    /// <exception cref="InvalidOperationException">If the wrapped message is representing an unknown sub type.</exception>
    public IISItemSelector ToSelector()
    {
        IISItemSelector result;

        switch(SubTypeCase)
        {
            case SubTypeOneofCase.ApplicationSelector:
                result = new IISApplicationSelector(this);
                break;

            default:
                throw InvalidSubType(SubTypeCase);
        }

        return result;
    }

    private static InvalidOperationException InvalidSubType(Enum subType)
    {
        return new InvalidOperationException($"Invalid subtype case '{subType}'.");
    }

    #region Properties

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.MessageParser<IISItemSelectorMessage> Parser => _parser;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public static global::Google.Protobuf.Reflection.MessageDescriptor Descriptor =>
        SessionReflection.Descriptor.MessageTypes[11];

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    global::Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor => Descriptor;

    #endregion

    #region Constructors

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public IISItemSelectorMessage()
    {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public IISItemSelectorMessage(IISItemSelectorMessage other) : this()
    {
        switch(other.SubTypeCase)
        {
            case SubTypeOneofCase.ApplicationSelector:
                ApplicationSelector = other.ApplicationSelector.Clone();
                break;
        }

        _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public IISItemSelectorMessage Clone()
    {
        return new IISItemSelectorMessage(this);
    }

    #endregion

    #region Application Selector

    /// <summary>Field number for the "application_selector" field.</summary>
    public const int ApplicationSelectorFieldNumber = 1;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public IISApplicationSelectorMessage ApplicationSelector
    {
        get
        {
            if(subTypeCase_ != SubTypeOneofCase.ApplicationSelector)
                return null;

            return (IISApplicationSelectorMessage)subType_;
        }
        set
        {
            subType_ = value;
            subTypeCase_ = value == null ? SubTypeOneofCase.None : SubTypeOneofCase.ApplicationSelector;
        }
    }

    #endregion

    #region Sub-type

    private object subType_;
    private SubTypeOneofCase subTypeCase_;
    private UnknownFieldSet _unknownFields;

    /// <summary>Enum of possible cases for the "sub_type" oneof.</summary>
    public enum SubTypeOneofCase
    {
        None = 0,
        ApplicationSelector = ApplicationSelectorFieldNumber
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public SubTypeOneofCase SubTypeCase => subTypeCase_;

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void ClearSubType()
    {
        subTypeCase_ = SubTypeOneofCase.None;
        subType_ = null;
    }

    #endregion

    #region Equality

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override bool Equals(object other)
    {
        return Equals(other as IISItemSelectorMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public bool Equals(IISItemSelectorMessage other)
    {
        if(other == null)
        {
            return false;
        }

        if(ReferenceEquals(other, this))
        {
            return true;
        }

        if(!object.Equals(ApplicationSelector, other.ApplicationSelector))
        {
            return false;
        }

        if(SubTypeCase != other.SubTypeCase)
        {
            return false;
        }

        return object.Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override int GetHashCode()
    {
        int hash = 1;

        if(subTypeCase_ == SubTypeOneofCase.ApplicationSelector)
        {
            hash ^= ApplicationSelector.GetHashCode();
        }

        hash ^= (int)subTypeCase_;

        if(_unknownFields != null)
        {
            hash ^= _unknownFields.GetHashCode();
        }

        return hash;
    }

    #endregion

    #region To String

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public override string ToString()
    {
        return JsonFormatter.ToDiagnosticString(this);
    }

    #endregion

    #region Write To

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void WriteTo(global::Google.Protobuf.CodedOutputStream output)
    {
        output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalWriteTo(ref WriteContext output)
    {
        if(subTypeCase_ == SubTypeOneofCase.ApplicationSelector)
        {
            output.WriteRawTag(10);
            output.WriteMessage(ApplicationSelector);
        }
        if(_unknownFields != null)
        {
            _unknownFields.WriteTo(ref output);
        }
    }

    #endregion

    #region Size

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public int CalculateSize()
    {
        int size = 0;

        if(subTypeCase_ == SubTypeOneofCase.ApplicationSelector)
        {
            size += 1 + CodedOutputStream.ComputeMessageSize(ApplicationSelector);
        }
        if(_unknownFields != null)
        {
            size += _unknownFields.CalculateSize();
        }

        return size;
    }

    #endregion

    #region Merge From

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(IISItemSelectorMessage other)
    {
        if(other == null)
        {
            return;
        }

        if(other.SubTypeCase == SubTypeOneofCase.ApplicationSelector)
        {
            if(ApplicationSelector == null)
            {
                ApplicationSelector = new IISApplicationSelectorMessage();
            }
            ApplicationSelector.MergeFrom(other.ApplicationSelector);
        }

        _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    public void MergeFrom(global::Google.Protobuf.CodedInputStream input)
    {
        input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    [GeneratedCode("protoc", null)]
    void IBufferMessage.InternalMergeFrom(ref ParseContext input)
    {
        uint tag;

        while((tag = input.ReadTag()) != 0)
        {
            if((tag & 7) == 4)
            {
                return;
            }

            switch(tag)
            {
                default:
                {
                    _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                }

                case 10:
                {
                    IISApplicationSelectorMessage message = new IISApplicationSelectorMessage();

                    if(subTypeCase_ == SubTypeOneofCase.ApplicationSelector)
                    {
                        message.MergeFrom(ApplicationSelector);
                    }

                    input.ReadMessage(message);
                    ApplicationSelector = message;

                    break;
                }
            }
        }
    }

    #endregion
}

#endregion
