using WelvoTec.Foundation.Session.Filtering;
using WelvoTec.UI.Core.Mvvm;

namespace WelvoTec.UI.Modules.SessionConfigurator.Interfaces.Sessions;

/// <summary>
/// Choice of the methods to profile.
/// </summary>
internal interface IMethodFilterModel : ISelectorModel<IOption<MethodFilter>>;
