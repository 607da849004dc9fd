using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;

namespace WelvoTec.Foundation.Trigger.Rpc;

[DebuggerDisplay("{ToString(),nq}")]
public sealed class ProcessInfoMessage : IMessage<ProcessInfoMessage>, IEquatable<ProcessInfoMessage>, IDeepCloneable<ProcessInfoMessage>, IBufferMessage
{
	private static readonly MessageParser<ProcessInfoMessage> _parser = new MessageParser<ProcessInfoMessage>(() => new ProcessInfoMessage());

	public const int IdFieldNumber = 1;
	public const int ExecutableFileNameFieldNumber = 2;
	public const int ExecutableDescriptionFieldNumber = 3;
	public const int MainWindowTitleFieldNumber = 4;
	public const int Is64BitFieldNumber = 5;

	private UnknownFieldSet _unknownFields;
	private int id_;
	private string executableFileName_ = "";
	private string executableDescription_ = "";
	private string mainWindowTitle_ = "";
	private bool is64Bit_;

	internal ProcessInfoMessage(ProcessInfo processInfo)
	{
		ArgumentNullException.ThrowIfNull(processInfo, nameof(processInfo));

		Id = processInfo.Id;
		ExecutableFileName = processInfo.ExecutableFileName ?? string.Empty;
		ExecutableDescription = processInfo.ExecutableDescription ?? string.Empty;
		MainWindowTitle = processInfo.MainWindowTitle ?? string.Empty;
		Is64Bit = processInfo.Is64Bit;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ProcessInfoMessage()
	{
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ProcessInfoMessage(ProcessInfoMessage other) : this()
	{
		id_ = other.id_;
		executableFileName_ = other.executableFileName_;
		executableDescription_ = other.executableDescription_;
		mainWindowTitle_ = other.mainWindowTitle_;
		is64Bit_ = other.is64Bit_;
		_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public static MessageParser<ProcessInfoMessage> Parser => _parser;

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public static MessageDescriptor Descriptor => TriggerReflection.Descriptor.MessageTypes[36];

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	MessageDescriptor IMessage.Descriptor => Descriptor;

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public int Id
	{
		get => id_;
		set => id_ = value;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public string ExecutableFileName
	{
		get => executableFileName_;
		set => executableFileName_ = ProtoPreconditions.CheckNotNull(value, "value");
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public string ExecutableDescription
	{
		get => executableDescription_;
		set => executableDescription_ = ProtoPreconditions.CheckNotNull(value, "value");
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public string MainWindowTitle
	{
		get => mainWindowTitle_;
		set => mainWindowTitle_ = ProtoPreconditions.CheckNotNull(value, "value");
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public bool Is64Bit
	{
		get => is64Bit_;
		set => is64Bit_ = value;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ProcessInfoMessage Clone()
	{
		return new ProcessInfoMessage(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public override bool Equals(object other)
	{
		return Equals(other as ProcessInfoMessage);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public bool Equals(ProcessInfoMessage other)
	{
		if (other is null)
		{
			return false;
		}
		if (ReferenceEquals(other, this))
		{
			return true;
		}
		if (Id != other.Id) return false;
		if (ExecutableFileName != other.ExecutableFileName) return false;
		if (ExecutableDescription != other.ExecutableDescription) return false;
		if (MainWindowTitle != other.MainWindowTitle) return false;
		if (Is64Bit != other.Is64Bit) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public override int GetHashCode()
	{
		int hash = 1;
		if (Id != 0) hash ^= Id.GetHashCode();
		if (ExecutableFileName.Length != 0) hash ^= ExecutableFileName.GetHashCode();
		if (ExecutableDescription.Length != 0) hash ^= ExecutableDescription.GetHashCode();
		if (MainWindowTitle.Length != 0) hash ^= MainWindowTitle.GetHashCode();
		if (Is64Bit) hash ^= Is64Bit.GetHashCode();
		if (_unknownFields != null) hash ^= _unknownFields.GetHashCode();
		return hash;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public override string ToString()
	{
		return JsonFormatter.ToDiagnosticString(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public void WriteTo(CodedOutputStream output)
	{
		output.WriteRawMessage(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	void IBufferMessage.InternalWriteTo(ref WriteContext output)
	{
		if (Id != 0)
		{
			output.WriteRawTag(8);
			output.WriteInt32(Id);
		}
		if (ExecutableFileName.Length != 0)
		{
			output.WriteRawTag(18);
			output.WriteString(ExecutableFileName);
		}
		if (ExecutableDescription.Length != 0)
		{
			output.WriteRawTag(26);
			output.WriteString(ExecutableDescription);
		}
		if (MainWindowTitle.Length != 0)
		{
			output.WriteRawTag(34);
			output.WriteString(MainWindowTitle);
		}
		if (Is64Bit)
		{
			output.WriteRawTag(40);
			output.WriteBool(Is64Bit);
		}
		if (_unknownFields != null)
		{
			_unknownFields.WriteTo(ref output);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public int CalculateSize()
	{
		int size = 0;
		if (Id != 0) size += 1 + CodedOutputStream.ComputeInt32Size(Id);
		if (ExecutableFileName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ExecutableFileName);
		if (ExecutableDescription.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ExecutableDescription);
		if (MainWindowTitle.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(MainWindowTitle);
		if (Is64Bit) size += 1 + 1;
		if (_unknownFields != null) size += _unknownFields.CalculateSize();
		return size;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public void MergeFrom(ProcessInfoMessage other)
	{
		if (other == null)
		{
			return;
		}
		if (other.Id != 0) Id = other.Id;
		if (other.ExecutableFileName.Length != 0) ExecutableFileName = other.ExecutableFileName;
		if (other.ExecutableDescription.Length != 0) ExecutableDescription = other.ExecutableDescription;
		if (other.MainWindowTitle.Length != 0) MainWindowTitle = other.MainWindowTitle;
		if (other.Is64Bit) Is64Bit = other.Is64Bit;
		_unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public void MergeFrom(CodedInputStream input)
	{
		input.ReadRawMessage(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	void IBufferMessage.InternalMergeFrom(ref ParseContext input)
	{
		uint tag;
		while ((tag = input.ReadTag()) != 0)
		{
			if ((tag & 7) == 4)
			{
				return;
			}
			switch (tag)
			{
				case 8:
					Id = input.ReadInt32();
					break;
				case 18:
					ExecutableFileName = input.ReadString();
					break;
				case 26:
					ExecutableDescription = input.ReadString();
					break;
				case 34:
					MainWindowTitle = input.ReadString();
					break;
				case 40:
					Is64Bit = input.ReadBool();
					break;
				default:
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
			}
		}
	}
}
