/*
 * Protobuf form of the runtime platform; 0 and 1 match the public Session RuntimePlatform.
 */
namespace WelvoTec.Foundation.Hosting.Rpc;

internal enum RuntimePlatform
{
    [Google.Protobuf.Reflection.OriginalName("RUNTIME_PLATFORM_X86")]
    X86 = 0,
    [Google.Protobuf.Reflection.OriginalName("RUNTIME_PLATFORM_X64")]
    X64 = 1,
}
