/*
 * Why a profiling session stopped: a failed start, automatically, or manually.
 */
namespace WelvoTec.Foundation.Session;

public enum ProfilerStopReason
{
    StartFailed,
    Automatic,
    Manual
}
