/*
 * Visitor over call information, with one method per concrete CallInfo class, one for each of the
 * nine CallType members. Callers can dispatch on the runtime kind without a switch.
 */
namespace WelvoTec.Foundation.Data.Calls;

public interface ICallInfoVisitor
{
    void VisitRoot(RootCallInfo callInfo);

    void VisitMethod(MethodCallInfo callInfo);

    void VisitBlocking(BlockingCallInfo callInfo);

    void VisitExceptionFilter(ExceptionFilterCallInfo callInfo);

    void VisitJitCompilation(JitCompilationCallInfo callInfo);

    void VisitAppDomainCreation(AppDomainCreationCallInfo callInfo);

    void VisitAppDomainShutdown(AppDomainShutdownCallInfo callInfo);

    void VisitAssemblyLoad(AssemblyLoadCallInfo callInfo);

    void VisitModuleLoad(ModuleLoadCallInfo callInfo);
}
