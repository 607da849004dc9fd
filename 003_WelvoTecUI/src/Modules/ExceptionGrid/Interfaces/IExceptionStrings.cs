/*
 * Optional name and namespace text for an exception type.
 */
namespace WelvoTec.UI.Modules.ExceptionGrid.Interfaces;

interface IExceptionStrings
{
    string? Name { get; }
    string? Namespace { get; }
}
