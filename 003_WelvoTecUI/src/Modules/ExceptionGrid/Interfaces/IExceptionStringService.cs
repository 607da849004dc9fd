/*
 * Produces exception name and namespace strings for a profiled type instance in a chosen
 * programming language.
 */
using WelvoTec.Foundation.Data.Objects;
using WelvoTec.UI.Core.Common;

namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionStringService
{
    IExceptionStrings GetExceptionStrings(ProfiledTypeInstance type, ProgrammingLanguage programmingLanguage);
}
