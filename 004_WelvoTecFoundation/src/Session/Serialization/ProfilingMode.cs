/*
 * Protobuf form of ProfilingMode; Tracing 0 and Sampling 1 match the public enum.
 */
namespace WelvoTec.Foundation.Session.Serialization;

internal enum ProfilingMode
{
    [Google.Protobuf.Reflection.OriginalName("PROFILING_MODE_TRACING")]
    Tracing = 0,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_MODE_SAMPLING")]
    Sampling = 1,
}
