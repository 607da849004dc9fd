/*
 * Builds display strings for grid rows in a chosen programming language. Calls go through a fresh
 * CallStringCallInfoVisitor, while types are formatted directly with the same generator methods.
 * Both return a name plus an optional formatted namespace.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.Foundation.Data.StringGeneration;
using WelvoTec.UI.Core.Common;
using WelvoTec.UI.Modules.CallGrid.Interfaces;
using WelvoTec.UI.Modules.Data.Interfaces;

namespace WelvoTec.UI.Modules.CallGrid.Implementations;

internal class CallStringService(IStringGeneratorService stringGeneratorService) : ICallStringService
{
    private readonly IStringGeneratorService stringGeneratorService = stringGeneratorService ?? throw new ArgumentNullException(nameof(stringGeneratorService));

    #region ICallStringService Members
    public ICallStrings GetCallStrings(CallInfo callInfo, ProgrammingLanguage programmingLanguage, CallStringOptions options = CallStringOptions.None)
    {
        ArgumentNullException.ThrowIfNull(callInfo);

        // A new string generator is created for each request, so the language can change from one
        // call to the next.
        CallStringCallInfoVisitor callStringVisitor = new CallStringCallInfoVisitor(stringGeneratorService.CreateStringGenerator(programmingLanguage), options);
        callInfo.Accept(callStringVisitor);

        // If the visit set no strings, a NotImplementedException is thrown instead of returning
        // null.
        return callStringVisitor.CallStrings ?? throw new NotImplementedException("Failed to generate strings for call.");
    }

    public ICallStrings GetTypeStrings(ProfiledType type, ProgrammingLanguage programmingLanguage)
    {
        ArgumentNullException.ThrowIfNull(type);

        IStringGenerator stringGenerator = stringGeneratorService.CreateStringGenerator(programmingLanguage);

        string name = stringGenerator.FormatTypeDefinition(type.TypeDefinition);

        string? @namespace = type.TypeDefinition.Namespace;
        if (@namespace is not null)
        {
            @namespace = stringGenerator.FormatNamespace(@namespace);
        }

        return new CallStrings(name, @namespace);
    }
    #endregion
}
