/*
 * Rebuilds the matching CallInfo subclass from a stored call type and call data pair. Method and
 * exception-filter entries treat the call data as a method id resolved through the profiler object
 * cache, blocking entries cast it to BlockingReason, and the other kinds keep the raw number.
 */
using WelvoTec.Foundation.Data.Entities;
using WelvoTec.Foundation.Data.Objects;
using static WelvoTec.Shared.Exceptions;

namespace WelvoTec.Foundation.Data.Calls;

public class CallInfoProvider : ICallInfoProvider
{
    private readonly IProfilerObjectCache cache;

    public CallInfoProvider(IProfilerObjectCache cache)
    {
        this.cache = cache ?? throw new ArgumentNullException(nameof(cache));
    }

    /// <summary>
    /// Nothing is cached here, so each call builds a new CallInfo; an unknown call type throws
    /// through Argument.InvalidEnumValue.
    /// </summary>
    public CallInfo GetCallInfo(CallType callType, long callData)
    {
        return callType switch
        {
            CallType.Root => new RootCallInfo(callData),
            CallType.Method => new MethodCallInfo(cache.Methods[callData]),
            CallType.Blocking => new BlockingCallInfo((BlockingReason)(int)callData),
            CallType.ExceptionFilter => new ExceptionFilterCallInfo(cache.Methods[callData]),
            CallType.JitCompilation => new JitCompilationCallInfo(callData),
            CallType.AppDomainCreation => new AppDomainCreationCallInfo(callData),
            CallType.AppDomainShutdown => new AppDomainShutdownCallInfo(callData),
            CallType.AssemblyLoad => new AssemblyLoadCallInfo(callData),
            CallType.ModuleLoad => new ModuleLoadCallInfo(callData),
            _ => throw Argument.InvalidEnumValue(callType, nameof(callType))
        };
    }
}
