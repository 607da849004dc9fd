/*
 * Filtering detail levels: none, method or line, valued 0 to 2.
 */
namespace WelvoTec.Foundation.Session.Filtering;

public enum ProfilingLevel
{
    None,
    Method,
    Line
}
