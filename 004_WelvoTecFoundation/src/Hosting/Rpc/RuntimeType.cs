/*
 * Protobuf form of the runtime type. Unknown takes 0, so Desktop 1 and Core 2 line up with the
 * public Session RuntimeType, which has no zero member.
 */
namespace WelvoTec.Foundation.Hosting.Rpc;

internal enum RuntimeType
{
    [Google.Protobuf.Reflection.OriginalName("RUNTIME_TYPE_UNKNOWN")]
    Unknown = 0,
    [Google.Protobuf.Reflection.OriginalName("RUNTIME_TYPE_DESKTOP")]
    Desktop = 1,
    [Google.Protobuf.Reflection.OriginalName("RUNTIME_TYPE_CORE")]
    Core = 2,
}
