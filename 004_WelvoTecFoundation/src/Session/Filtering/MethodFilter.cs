/*
 * Method selection for session filtering: all, with source code, or custom.
 */
namespace WelvoTec.Foundation.Session.Filtering;

public enum MethodFilter
{
    All,
    WithSourceCode,
    Custom
}
