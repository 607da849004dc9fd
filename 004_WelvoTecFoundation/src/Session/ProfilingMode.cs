/*
 * Tracing or sampling profiling mode, with Tracing as 0.
 */
namespace WelvoTec.Foundation.Session;

public enum ProfilingMode
{
    Tracing,
    Sampling
}
