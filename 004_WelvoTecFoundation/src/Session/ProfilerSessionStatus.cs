/*
 * Session lifecycle states in declared order: Created, Running, Completed.
 */
namespace WelvoTec.Foundation.Session;

public enum ProfilerSessionStatus
{
    Created,
    Running,
    Completed
}
