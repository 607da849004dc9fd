/*
 * Call-tree entry kinds. Their implicit values 0 to 8 follow the same order as the serialized Rpc
 * CallType.
 */
namespace WelvoTec.Foundation.Data.Calls;

public enum CallType
{
    Root,
    Method,
    Blocking,
    ExceptionFilter,
    JitCompilation,
    AppDomainCreation,
    AppDomainShutdown,
    AssemblyLoad,
    ModuleLoad
}
