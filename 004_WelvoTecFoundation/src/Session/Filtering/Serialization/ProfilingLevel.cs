/*
 * Protobuf form of ProfilingLevel. Values 0 to 2 match the public enum, so None is what an unset
 * field reads as.
 */
namespace WelvoTec.Foundation.Session.Filtering.Serialization;

internal enum ProfilingLevel
{
    [Google.Protobuf.Reflection.OriginalName("PROFILING_LEVEL_NONE")]
    None = 0,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_LEVEL_METHOD")]
    Method = 1,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_LEVEL_LINE")]
    Line = 2,
}
