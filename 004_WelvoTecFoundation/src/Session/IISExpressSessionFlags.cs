/*
 * IIS Express session flags; bit 1 stops running workers before start.
 */
namespace WelvoTec.Foundation.Session;

[Flags]
public enum IISExpressSessionFlags
{
    None = 0,
    StopRunningWorkersBeforeStart = 1,
}
