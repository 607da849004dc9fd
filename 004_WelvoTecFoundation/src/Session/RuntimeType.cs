/*
 * Desktop starts at 1 and Core is 2, so no member has the value 0.
 */
namespace WelvoTec.Foundation.Session;

public enum RuntimeType
{
    Desktop = 1,
    Core
}
