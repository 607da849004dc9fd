/*
 * Protobuf form of ProfilingFlags, with wire names kept by the attributes. Each value matches the
 * public flags enum bit for bit, so a combined mask converts by numeric cast in either direction.
 * For example, DisableInlining with UseLegacyJit is 1 + 8 = 9 in both.
 */
namespace WelvoTec.Foundation.Session.Serialization;

internal enum ProfilingFlags
{
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_NONE")]
    None = 0,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_DISABLE_INLINING")]
    DisableInlining = 1,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_DISABLE_OPTIMIZATIONS")]
    DisableOptimizations = 2,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_PROFILE_CHILD_PROCESSES")]
    ProfileChildProcesses = 4,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_USE_LEGACY_JIT")]
    UseLegacyJit = 8,
    [Google.Protobuf.Reflection.OriginalName("PROFILING_FLAGS_PROFILE_TRIVIAL_METHODS")]
    ProfileTrivialMethods = 16,
}
