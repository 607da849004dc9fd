/*
 * Offers three method-filter choices, all methods, methods with source code, and custom, each with
 * a title and description, and preselects the source-code choice.
 */
using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;
using WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

namespace WelvoTec.UI.Modules.SessionConfigurator.Implementations.Sessions;

/// <summary>
/// Methods to profile.
/// </summary>
internal class MethodFilterModel : SelectorModel<IOption<MethodFilter>>, IMethodFilterModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="MethodFilterModel"/> class.
    /// </summary>
    public MethodFilterModel()
    {
        Items.AddRange(CreateOptions());

        // Selection happens after the options are added, so the WithSourceCode value is already
        // among Items when Select looks for it.
        this.Select(MethodFilter.WithSourceCode);
    }

    private static IEnumerable<IOption<MethodFilter>> CreateOptions()
    {
        yield return new Option<MethodFilter>(MethodFilter.All, Strings.MethodFilter_All_Title, Strings.MethodFilter_All_Description);
        yield return new Option<MethodFilter>(MethodFilter.WithSourceCode, Strings.MethodFilter_WithSourceCode_Title, Strings.MethodFilter_WithSourceCode_Description);
        yield return new Option<MethodFilter>(MethodFilter.Custom, Strings.MethodFilter_Custom_Title, Strings.MethodFilter_Custom_Description);
    }
}
