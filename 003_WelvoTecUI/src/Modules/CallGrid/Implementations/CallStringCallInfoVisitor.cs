/*
 * Produces the display name and optional namespace for one call. The call's Accept runs the
 * matching Visit method, which stores a CallStrings in the CallStrings property. Method and
 * exception filter calls are formatted through the injected string generator, with the declaring
 * type's namespace split out. Every other kind uses the call's own Name and has no namespace.
 * CallStrings stays null until a Visit method runs, and a later visit replaces it.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.StringGeneration;
using WelvoTec.UI.Modules.CallGrid.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallStringCallInfoVisitor(IStringGenerator stringGenerator, CallStringOptions options = CallStringOptions.None) : ICallInfoVisitor
{
    /// <summary>
    /// A null generator fails at construction, not later when a method is formatted.
    /// </summary>
    private readonly IStringGenerator stringGenerator = stringGenerator ?? throw new ArgumentNullException(nameof(stringGenerator));
    private readonly CallStringOptions options = options;

    public CallStrings? CallStrings { get; private set; }

    private void SetCallStrings(string name, string? @namespace = null)
    {
        CallStrings = new CallStrings(name, @namespace);
    }

    #region ICallInfoVisitor Members
    public void VisitRoot(RootCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitMethod(MethodCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        var (name, @namespace) = GetMethodStrings(callInfo);
        SetCallStrings(name, @namespace);
    }

    public void VisitExceptionFilter(ExceptionFilterCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        var (name, @namespace) = GetMethodStrings(callInfo);
        // The filter is shown by wrapping the formatted method name in the
        // ExceptionFilterWithMethod format, while the method's namespace is kept.
        string filterName = string.Format(Strings.ExceptionFilterWithMethod, name);
        SetCallStrings(filterName, @namespace);
    }

    private (string name, string? @namespace) GetMethodStrings(IHasMethod methodItem)
    {
        var methodDefinition = methodItem.Method.MethodDefinition;
        // The second argument is true unless the options contain OmitMethodType.
        string name = stringGenerator.FormatMethodDefinition(methodDefinition, !options.HasFlag(CallStringOptions.OmitMethodType));

        string? declaringTypeNamespace = methodDefinition.DeclaringType.Namespace;
        // A null namespace stays null instead of being passed to FormatNamespace.
        if (declaringTypeNamespace is not null)
        {
            declaringTypeNamespace = stringGenerator.FormatNamespace(declaringTypeNamespace);
        }

        return (name, declaringTypeNamespace);
    }

    public void VisitJitCompilation(JitCompilationCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitAppDomainCreation(AppDomainCreationCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitAppDomainShutdown(AppDomainShutdownCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitAssemblyLoad(AssemblyLoadCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitModuleLoad(ModuleLoadCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }

    public void VisitBlocking(BlockingCallInfo callInfo)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        SetCallStrings(callInfo.Name);
    }
    #endregion
}
