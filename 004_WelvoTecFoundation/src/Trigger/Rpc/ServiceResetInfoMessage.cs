using Google.Protobuf;
using Google.Protobuf.Reflection;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceProcess;

namespace WelvoTec.Foundation.Trigger.Rpc;

[DebuggerDisplay("{ToString(),nq}")]
public sealed class ServiceResetInfoMessage : IMessage<ServiceResetInfoMessage>, IEquatable<ServiceResetInfoMessage>, IDeepCloneable<ServiceResetInfoMessage>, IBufferMessage
{
	private static readonly MessageParser<ServiceResetInfoMessage> _parser = new MessageParser<ServiceResetInfoMessage>(() => new ServiceResetInfoMessage());

	public const int ServiceNameFieldNumber = 1;
	public const int StatusNumberFieldNumber = 2;

	private UnknownFieldSet _unknownFields;
	private string serviceName_ = "";
	private int statusNumber_;

	public ServiceResetInfoMessage(string serviceName, ServiceControllerStatus status) : this()
	{
		ServiceName = serviceName ?? throw new System.ArgumentNullException(nameof(serviceName));
		Status = status;
	}

	public ServiceControllerStatus Status
	{
		get => (ServiceControllerStatus)StatusNumber;
		set => StatusNumber = (int)value;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ServiceResetInfoMessage()
	{
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ServiceResetInfoMessage(ServiceResetInfoMessage other) : this()
	{
		serviceName_ = other.serviceName_;
		statusNumber_ = other.statusNumber_;
		_unknownFields = UnknownFieldSet.Clone(other._unknownFields);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public static MessageParser<ServiceResetInfoMessage> Parser => _parser;

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public static MessageDescriptor Descriptor => TriggerReflection.Descriptor.MessageTypes[13];

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	MessageDescriptor IMessage.Descriptor => Descriptor;

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public string ServiceName
	{
		get => serviceName_;
		set => serviceName_ = ProtoPreconditions.CheckNotNull(value, "value");
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public int StatusNumber
	{
		get => statusNumber_;
		set => statusNumber_ = value;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public ServiceResetInfoMessage Clone()
	{
		return new ServiceResetInfoMessage(this);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public override bool Equals(object other)
	{
		return Equals(other as ServiceResetInfoMessage);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public bool Equals(ServiceResetInfoMessage other)
	{
		if (other is null)
		{
			return false;
		}
		if (ReferenceEquals(other, this))
		{
			return true;
		}
		if (ServiceName != other.ServiceName) return false;
		if (StatusNumber != other.StatusNumber) return false;
		return Equals(_unknownFields, other._unknownFields);
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public override int GetHashCode()
	{
		int hash = 1;
		if (ServiceName.Length != 0) hash ^= ServiceName.GetHashCode();
		if (StatusNumber != 0) hash ^= StatusNumber.GetHashCode();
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
		if (ServiceName.Length != 0)
		{
			output.WriteRawTag(10);
			output.WriteString(ServiceName);
		}
		if (StatusNumber != 0)
		{
			output.WriteRawTag(16);
			output.WriteInt32(StatusNumber);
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
		if (ServiceName.Length != 0) size += 1 + CodedOutputStream.ComputeStringSize(ServiceName);
		if (StatusNumber != 0) size += 1 + CodedOutputStream.ComputeInt32Size(StatusNumber);
		if (_unknownFields != null) size += _unknownFields.CalculateSize();
		return size;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("protoc", null)]
	public void MergeFrom(ServiceResetInfoMessage other)
	{
		if (other == null)
		{
			return;
		}
		if (other.ServiceName.Length != 0) ServiceName = other.ServiceName;
		if (other.StatusNumber != 0) StatusNumber = other.StatusNumber;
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
				case 10:
					ServiceName = input.ReadString();
					break;
				case 16:
					StatusNumber = input.ReadInt32();
					break;
				default:
					_unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
					break;
			}
		}
	}
}
