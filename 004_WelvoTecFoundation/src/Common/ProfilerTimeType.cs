/*
 * Names three profiler time measures: total, CPU and blocking, valued 0 to 2.
 */
namespace WelvoTec.Foundation.Common;

public enum ProfilerTimeType
{
    Total,
    Cpu,
    Blocking
}
