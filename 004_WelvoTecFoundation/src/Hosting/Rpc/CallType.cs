/*
 * Protobuf-serialized call kinds, with wire names kept by the attributes. Values 0 to 8 follow the
 * same order as the public Data.Calls CallType, so the two convert by numeric cast.
 */
namespace WelvoTec.Foundation.Hosting.Rpc;

internal enum CallType
{
    /// <summary>
    /// Root holds 0, the protobuf default, so an unset field decodes as Root.
    /// </summary>
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_ROOT")]
    Root = 0,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_METHOD")]
    Method = 1,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_BLOCKING")]
    Blocking = 2,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_EXCEPTION_FILTER")]
    ExceptionFilter = 3,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_JIT_COMPILATION")]
    JitCompilation = 4,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_APP_DOMAIN_CREATION")]
    AppDomainCreation = 5,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_APP_DOMAIN_SHUTDOWN")]
    AppDomainShutdown = 6,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_ASSEMBLY_LOAD")]
    AssemblyLoad = 7,
    [Google.Protobuf.Reflection.OriginalName("CALL_TYPE_MODULE_LOAD")]
    ModuleLoad = 8,
}
