#pragma warning disable 0414, 1591, 8981, CS3021
#region Designer generated code

using grpc = global::Grpc.Core;

namespace WelvoTec.Foundation.Hosting.Rpc {
  internal static partial class ProfilerService
  {
    /// <summary>
    /// gRPC builds each call path from a leading slash, this name, a slash and the method name, so
    /// the Log call is reached only under that exact path. Changing this string, or any method name
    /// string below, breaks existing clients even if the C# names stay the same.
    /// </summary>
    static readonly string __ServiceName = "welvotec.protobuf.ProfilerService";

    /// <summary>
    /// Encodes a protobuf message into a gRPC serialization context, choosing between writing into
    /// the context's buffer writer and a byte-array fallback. Every marshaller in this class uses
    /// it for both directions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(global::Google.Protobuf.IMessage message, grpc::SerializationContext context)
    {
      // Messages that implement IBufferMessage can write straight into the transport's buffer
      // writer, so no intermediate byte array is allocated for them.
      if (message is global::Google.Protobuf.IBufferMessage)
      {
        // Telling the context the size before asking for the buffer writer lets it reserve space
        // up front. For a message whose CalculateSize returns 40, the context is told to expect 40
        // bytes.
        context.SetPayloadLength(message.CalculateSize());
        // Writes the encoded fields into the writer owned by the context instead of into a new
        // array.
        global::Google.Protobuf.MessageExtensions.WriteTo(message, context.GetBufferWriter());
        // Complete with no argument signals that the payload went through the buffer writer. The
        // early return keeps the byte-array path below from completing the same context a second
        // time.
        context.Complete();
        return;
      }
      // Fallback for messages without IBufferMessage. The whole message is encoded into a new byte
      // array and handed over in one call, which costs one extra allocation per message.
      context.Complete(global::Google.Protobuf.MessageExtensions.ToByteArray(message));
    }

    /// <summary>
    /// Caches, per message type, whether that type implements IBufferMessage, so the reflection
    /// test runs once per closed generic type rather than on every incoming message.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      /// <summary>
      /// Static fields of a generic class are separate for each type argument and are initialized
      /// once. The flag for AddProcessRequest and the flag for LogRequest are therefore two
      /// independent cached values.
      /// </summary>
      public static readonly bool IsBufferMessage = global::System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(global::Google.Protobuf.IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    /// <summary>
    /// Parses an incoming payload into T with the given parser, reading the payload as a sequence
    /// when T supports buffer parsing. The constraint ties T to its own parser type, so the result
    /// needs no cast.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(grpc::DeserializationContext context, global::Google.Protobuf.MessageParser<T> parser) where T : global::Google.Protobuf.IMessage<T>
    {
      // Reads the cached flag instead of repeating the IsAssignableFrom check on each call.
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        // Parses directly over the received payload segments as a ReadOnlySequence, avoiding a
        // copy into one contiguous array.
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      // Fallback that copies the payload into a freshly allocated byte array before parsing. This
      // is the path for message types without buffer support.
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }

    /// <summary>
    /// Each request and response type has its own marshaller, pairing the shared serializer with a
    /// deserializer bound to that type's parser. The lambda reads Parser only when a message
    /// arrives, not when this field is initialized.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<IsProfilingEnabledRequest> __Marshaller_welvotec_protobuf_IsProfilingEnabledRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, IsProfilingEnabledRequest.Parser));
    /// <summary>
    /// Response marshallers use the same serializer as request marshallers. On the server, the
    /// request marshaller's deserializer reads the call and the response marshaller's serializer
    /// writes the reply; a client uses the opposite halves.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<IsProfilingEnabledResponse> __Marshaller_welvotec_protobuf_IsProfilingEnabledResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, IsProfilingEnabledResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<GetSessionParametersRequest> __Marshaller_welvotec_protobuf_GetSessionParametersRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, GetSessionParametersRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<GetSessionParametersResponse> __Marshaller_welvotec_protobuf_GetSessionParametersResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, GetSessionParametersResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddProcessRequest> __Marshaller_welvotec_protobuf_AddProcessRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddProcessRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddProcessResponse> __Marshaller_welvotec_protobuf_AddProcessResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddProcessResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddThreadRequest> __Marshaller_welvotec_protobuf_AddThreadRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddThreadRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddThreadResponse> __Marshaller_welvotec_protobuf_AddThreadResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddThreadResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<UpdateThreadNameRequest> __Marshaller_welvotec_protobuf_UpdateThreadNameRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, UpdateThreadNameRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<UpdateThreadNameResponse> __Marshaller_welvotec_protobuf_UpdateThreadNameResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, UpdateThreadNameResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddModuleRequest> __Marshaller_welvotec_protobuf_AddModuleRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddModuleRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddModuleResponse> __Marshaller_welvotec_protobuf_AddModuleResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddModuleResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddModuleMetadataRequest> __Marshaller_welvotec_protobuf_AddModuleMetadataRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddModuleMetadataRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddModuleMetadataResponse> __Marshaller_welvotec_protobuf_AddModuleMetadataResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddModuleMetadataResponse.Parser));
    /// <summary>
    /// AddMethodRequest and AddMethodResponse belong to the call named AddProfiledMethod further
    /// down. The marshaller field names follow the message type, not the call name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddMethodRequest> __Marshaller_welvotec_protobuf_AddMethodRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddMethodRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddMethodResponse> __Marshaller_welvotec_protobuf_AddMethodResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddMethodResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddTypeRequest> __Marshaller_welvotec_protobuf_AddTypeRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddTypeRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddTypeResponse> __Marshaller_welvotec_protobuf_AddTypeResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddTypeResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddTypeInstanceRequest> __Marshaller_welvotec_protobuf_AddTypeInstanceRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddTypeInstanceRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddTypeInstanceResponse> __Marshaller_welvotec_protobuf_AddTypeInstanceResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddTypeInstanceResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddExceptionDescriptionRequest> __Marshaller_welvotec_protobuf_AddExceptionDescriptionRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddExceptionDescriptionRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddExceptionDescriptionResponse> __Marshaller_welvotec_protobuf_AddExceptionDescriptionResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddExceptionDescriptionResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddSnapshotRequest> __Marshaller_welvotec_protobuf_AddSnapshotRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddSnapshotRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<AddSnapshotResponse> __Marshaller_welvotec_protobuf_AddSnapshotResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, AddSnapshotResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<LogRequest> __Marshaller_welvotec_protobuf_LogRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, LogRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<LogResponse> __Marshaller_welvotec_protobuf_LogResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, LogResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<WaitForDetachRequest> __Marshaller_welvotec_protobuf_WaitForDetachRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, WaitForDetachRequest.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<WaitForDetachResponse> __Marshaller_welvotec_protobuf_WaitForDetachResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, WaitForDetachResponse.Parser));
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<NotifyDetachedRequest> __Marshaller_welvotec_protobuf_NotifyDetachedRequest = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, NotifyDetachedRequest.Parser));
    /// <summary>
    /// All marshallers must stay declared above the Method fields. Static field initializers run in
    /// textual order, so a descriptor declared earlier would capture a null marshaller and,
    /// likewise, a null service name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Marshaller<NotifyDetachedResponse> __Marshaller_welvotec_protobuf_NotifyDetachedResponse = grpc::Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, NotifyDetachedResponse.Parser));

    /// <summary>
    /// A unary call carries exactly one request and one response. This descriptor fixes the call
    /// type, service name, method name and both marshallers in one object.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<IsProfilingEnabledRequest, IsProfilingEnabledResponse> __Method_IsProfilingEnabled = new grpc::Method<IsProfilingEnabledRequest, IsProfilingEnabledResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "IsProfilingEnabled",
        __Marshaller_welvotec_protobuf_IsProfilingEnabledRequest,
        __Marshaller_welvotec_protobuf_IsProfilingEnabledResponse);

    /// <summary>
    /// Descriptors are static and read-only, so one instance per call is shared by both BindService
    /// overloads and by every server this service is bound to.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<GetSessionParametersRequest, GetSessionParametersResponse> __Method_GetSessionParameters = new grpc::Method<GetSessionParametersRequest, GetSessionParametersResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "GetSessionParameters",
        __Marshaller_welvotec_protobuf_GetSessionParametersRequest,
        __Marshaller_welvotec_protobuf_GetSessionParametersResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddProcessRequest, AddProcessResponse> __Method_AddProcess = new grpc::Method<AddProcessRequest, AddProcessResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddProcess",
        __Marshaller_welvotec_protobuf_AddProcessRequest,
        __Marshaller_welvotec_protobuf_AddProcessResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddThreadRequest, AddThreadResponse> __Method_AddThread = new grpc::Method<AddThreadRequest, AddThreadResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddThread",
        __Marshaller_welvotec_protobuf_AddThreadRequest,
        __Marshaller_welvotec_protobuf_AddThreadResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<UpdateThreadNameRequest, UpdateThreadNameResponse> __Method_UpdateThreadName = new grpc::Method<UpdateThreadNameRequest, UpdateThreadNameResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "UpdateThreadName",
        __Marshaller_welvotec_protobuf_UpdateThreadNameRequest,
        __Marshaller_welvotec_protobuf_UpdateThreadNameResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddModuleRequest, AddModuleResponse> __Method_AddModule = new grpc::Method<AddModuleRequest, AddModuleResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddModule",
        __Marshaller_welvotec_protobuf_AddModuleRequest,
        __Marshaller_welvotec_protobuf_AddModuleResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddModuleMetadataRequest, AddModuleMetadataResponse> __Method_AddModuleMetadata = new grpc::Method<AddModuleMetadataRequest, AddModuleMetadataResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddModuleMetadata",
        __Marshaller_welvotec_protobuf_AddModuleMetadataRequest,
        __Marshaller_welvotec_protobuf_AddModuleMetadataResponse);

    /// <summary>
    /// The wire name here is AddProfiledMethod, while its messages are AddMethodRequest and
    /// AddMethodResponse. Clients must use this string, not the message prefix, as the method name.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddMethodRequest, AddMethodResponse> __Method_AddProfiledMethod = new grpc::Method<AddMethodRequest, AddMethodResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddProfiledMethod",
        __Marshaller_welvotec_protobuf_AddMethodRequest,
        __Marshaller_welvotec_protobuf_AddMethodResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddTypeRequest, AddTypeResponse> __Method_AddType = new grpc::Method<AddTypeRequest, AddTypeResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddType",
        __Marshaller_welvotec_protobuf_AddTypeRequest,
        __Marshaller_welvotec_protobuf_AddTypeResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddTypeInstanceRequest, AddTypeInstanceResponse> __Method_AddTypeInstance = new grpc::Method<AddTypeInstanceRequest, AddTypeInstanceResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddTypeInstance",
        __Marshaller_welvotec_protobuf_AddTypeInstanceRequest,
        __Marshaller_welvotec_protobuf_AddTypeInstanceResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddExceptionDescriptionRequest, AddExceptionDescriptionResponse> __Method_AddExceptionDescription = new grpc::Method<AddExceptionDescriptionRequest, AddExceptionDescriptionResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddExceptionDescription",
        __Marshaller_welvotec_protobuf_AddExceptionDescriptionRequest,
        __Marshaller_welvotec_protobuf_AddExceptionDescriptionResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<AddSnapshotRequest, AddSnapshotResponse> __Method_AddSnapshot = new grpc::Method<AddSnapshotRequest, AddSnapshotResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "AddSnapshot",
        __Marshaller_welvotec_protobuf_AddSnapshotRequest,
        __Marshaller_welvotec_protobuf_AddSnapshotResponse);

    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<LogRequest, LogResponse> __Method_Log = new grpc::Method<LogRequest, LogResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "Log",
        __Marshaller_welvotec_protobuf_LogRequest,
        __Marshaller_welvotec_protobuf_LogResponse);

    /// <summary>
    /// Like every call in this service it is Unary, so the client receives its single
    /// WaitForDetachResponse only when the server handler's task completes.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<WaitForDetachRequest, WaitForDetachResponse> __Method_WaitForDetach = new grpc::Method<WaitForDetachRequest, WaitForDetachResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "WaitForDetach",
        __Marshaller_welvotec_protobuf_WaitForDetachRequest,
        __Marshaller_welvotec_protobuf_WaitForDetachResponse);

    /// <summary>
    /// This is the last of the fifteen descriptors. A new call needs a descriptor here, a virtual
    /// handler in ProfilerServiceBase and an entry in both BindService overloads, or it cannot be
    /// reached.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    static readonly grpc::Method<NotifyDetachedRequest, NotifyDetachedResponse> __Method_NotifyDetached = new grpc::Method<NotifyDetachedRequest, NotifyDetachedResponse>(
        grpc::MethodType.Unary,
        __ServiceName,
        "NotifyDetached",
        __Marshaller_welvotec_protobuf_NotifyDetachedRequest,
        __Marshaller_welvotec_protobuf_NotifyDetachedResponse);

    /// <summary>Service descriptor</summary>
    public static global::Google.Protobuf.Reflection.ServiceDescriptor Descriptor
    {
      // Returns the first service in the file descriptor exposed by HostingReflection. Protobuf
      // lists services in declaration order, so index 0 matches this service only while it is the
      // first one declared in that file.
      get { return HostingReflection.Descriptor.Services[0]; }
    }

    /// <summary>Base class for server-side implementations of ProfilerService</summary>
    [grpc::BindServiceMethod(typeof(ProfilerService), "BindService")]
    public abstract class ProfilerServiceBase
    {
      /// <summary>
      /// Every handler in this base class rejects the call with StatusCode.Unimplemented until a
      /// subclass overrides it. A server that overrides only some calls still binds all fifteen and
      /// answers the rest with that status.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<IsProfilingEnabledResponse> IsProfilingEnabled(IsProfilingEnabledRequest request, grpc::ServerCallContext context)
      {
        // The RpcException carries its status to the client. The empty string means no detail text
        // accompanies Unimplemented.
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<GetSessionParametersResponse> GetSessionParameters(GetSessionParametersRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddProcessResponse> AddProcess(AddProcessRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddThreadResponse> AddThread(AddThreadRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<UpdateThreadNameResponse> UpdateThreadName(UpdateThreadNameRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddModuleResponse> AddModule(AddModuleRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddModuleMetadataResponse> AddModuleMetadata(AddModuleMetadataRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// The handler is named after the call, AddProfiledMethod, not after its AddMethodRequest
      /// message type, so an override must use this name.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddMethodResponse> AddProfiledMethod(AddMethodRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddTypeResponse> AddType(AddTypeRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddTypeInstanceResponse> AddTypeInstance(AddTypeInstanceRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddExceptionDescriptionResponse> AddExceptionDescription(AddExceptionDescriptionRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<AddSnapshotResponse> AddSnapshot(AddSnapshotRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<LogResponse> Log(LogRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Overriding this decides when the single response is sent. The client's call stays open
      /// until the returned task completes or the call is cancelled.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<WaitForDetachResponse> WaitForDetach(WaitForDetachRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }

      /// <summary>
      /// Like the other handlers it receives the ServerCallContext, which exposes this call's
      /// deadline, cancellation token and request headers.
      /// </summary>
      [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
      public virtual global::System.Threading.Tasks.Task<NotifyDetachedResponse> NotifyDetached(NotifyDetachedRequest request, grpc::ServerCallContext context)
      {
        throw new grpc::RpcException(new grpc::Status(grpc::StatusCode.Unimplemented, ""));
      }
    }

    /// <summary>Creates service definition that can be registered with a server</summary>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static grpc::ServerServiceDefinition BindService(ProfilerServiceBase serviceImpl)
    {
      // Builds a ServerServiceDefinition holding all fifteen descriptors, each with a handler
      // bound to serviceImpl. Every handler is a method group on serviceImpl, so passing null
      // throws a NullReferenceException at the first AddMethod. The BindServiceMethod attribute on
      // ProfilerServiceBase names BindService on this class, so hosts that find bindings through
      // that attribute reach these overloads.
      return grpc::ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_IsProfilingEnabled, serviceImpl.IsProfilingEnabled)
          .AddMethod(__Method_GetSessionParameters, serviceImpl.GetSessionParameters)
          .AddMethod(__Method_AddProcess, serviceImpl.AddProcess)
          .AddMethod(__Method_AddThread, serviceImpl.AddThread)
          .AddMethod(__Method_UpdateThreadName, serviceImpl.UpdateThreadName)
          .AddMethod(__Method_AddModule, serviceImpl.AddModule)
          .AddMethod(__Method_AddModuleMetadata, serviceImpl.AddModuleMetadata)
          .AddMethod(__Method_AddProfiledMethod, serviceImpl.AddProfiledMethod)
          .AddMethod(__Method_AddType, serviceImpl.AddType)
          .AddMethod(__Method_AddTypeInstance, serviceImpl.AddTypeInstance)
          .AddMethod(__Method_AddExceptionDescription, serviceImpl.AddExceptionDescription)
          .AddMethod(__Method_AddSnapshot, serviceImpl.AddSnapshot)
          .AddMethod(__Method_Log, serviceImpl.Log)
          .AddMethod(__Method_WaitForDetach, serviceImpl.WaitForDetach)
          .AddMethod(__Method_NotifyDetached, serviceImpl.NotifyDetached).Build();
    }

    /// <summary>Register service method with a service binder with or without implementation. Useful when customizing the service binding logic.</summary>
    /// <param name="serviceBinder">Service methods will be bound by calling <c>AddMethod</c> on this object.</param>
    /// <param name="serviceImpl">An object implementing the server-side handling logic.</param>
    [global::System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(grpc::ServiceBinderBase serviceBinder, ProfilerServiceBase serviceImpl)
    {
      // When serviceImpl is null, each descriptor is registered with a null handler, which lets a
      // binder collect the method list without an implementation. Otherwise each handler is
      // wrapped in an explicit UnaryServerMethod delegate.
      serviceBinder.AddMethod(__Method_IsProfilingEnabled, serviceImpl == null ? null : new grpc::UnaryServerMethod<IsProfilingEnabledRequest, IsProfilingEnabledResponse>(serviceImpl.IsProfilingEnabled));
      serviceBinder.AddMethod(__Method_GetSessionParameters, serviceImpl == null ? null : new grpc::UnaryServerMethod<GetSessionParametersRequest, GetSessionParametersResponse>(serviceImpl.GetSessionParameters));
      serviceBinder.AddMethod(__Method_AddProcess, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddProcessRequest, AddProcessResponse>(serviceImpl.AddProcess));
      serviceBinder.AddMethod(__Method_AddThread, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddThreadRequest, AddThreadResponse>(serviceImpl.AddThread));
      serviceBinder.AddMethod(__Method_UpdateThreadName, serviceImpl == null ? null : new grpc::UnaryServerMethod<UpdateThreadNameRequest, UpdateThreadNameResponse>(serviceImpl.UpdateThreadName));
      serviceBinder.AddMethod(__Method_AddModule, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddModuleRequest, AddModuleResponse>(serviceImpl.AddModule));
      serviceBinder.AddMethod(__Method_AddModuleMetadata, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddModuleMetadataRequest, AddModuleMetadataResponse>(serviceImpl.AddModuleMetadata));
      serviceBinder.AddMethod(__Method_AddProfiledMethod, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddMethodRequest, AddMethodResponse>(serviceImpl.AddProfiledMethod));
      serviceBinder.AddMethod(__Method_AddType, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddTypeRequest, AddTypeResponse>(serviceImpl.AddType));
      serviceBinder.AddMethod(__Method_AddTypeInstance, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddTypeInstanceRequest, AddTypeInstanceResponse>(serviceImpl.AddTypeInstance));
      serviceBinder.AddMethod(__Method_AddExceptionDescription, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddExceptionDescriptionRequest, AddExceptionDescriptionResponse>(serviceImpl.AddExceptionDescription));
      serviceBinder.AddMethod(__Method_AddSnapshot, serviceImpl == null ? null : new grpc::UnaryServerMethod<AddSnapshotRequest, AddSnapshotResponse>(serviceImpl.AddSnapshot));
      serviceBinder.AddMethod(__Method_Log, serviceImpl == null ? null : new grpc::UnaryServerMethod<LogRequest, LogResponse>(serviceImpl.Log));
      serviceBinder.AddMethod(__Method_WaitForDetach, serviceImpl == null ? null : new grpc::UnaryServerMethod<WaitForDetachRequest, WaitForDetachResponse>(serviceImpl.WaitForDetach));
      // The registration order matches the descriptor order and the other overload. A call added
      // to only one overload would be served by hosts using that overload and missing from hosts
      // using the other.
      serviceBinder.AddMethod(__Method_NotifyDetached, serviceImpl == null ? null : new grpc::UnaryServerMethod<NotifyDetachedRequest, NotifyDetachedResponse>(serviceImpl.NotifyDetached));
    }

  }
}
#endregion
