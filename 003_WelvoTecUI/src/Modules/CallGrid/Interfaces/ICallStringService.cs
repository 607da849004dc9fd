/*
 * Produces name and namespace strings for a call or a type in the chosen programming language.
 * Only the call overload takes CallStringOptions, which default to None.
 */
using WelvoTec.Foundation.Data.Calls;
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.CallGrid.Interfaces;

internal interface ICallStringService
{
    ICallStrings GetCallStrings(
        CallInfo callInfo,
        ProgrammingLanguage programmingLanguage,
        CallStringOptions options = CallStringOptions.None);

    ICallStrings GetTypeStrings(
        ProfiledType type,
        ProgrammingLanguage programmingLanguage);
}
