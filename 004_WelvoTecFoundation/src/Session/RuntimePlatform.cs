/*
 * Target process architecture, X86 or X64, valued 0 and 1.
 */
namespace WelvoTec.Foundation.Session;

public enum RuntimePlatform
{
    X86,
    X64
}
