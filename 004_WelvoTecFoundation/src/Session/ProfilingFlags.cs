/*
 * Combinable session profiling flags, one bit each from 1 to 16, with None as zero.
 */
namespace WelvoTec.Foundation.Session;

[Flags]
public enum ProfilingFlags
{
    None = 0,
    DisableInlining = 1,
    DisableOptimizations = 2,
    ProfileChildProcesses = 4,
    UseLegacyJit = 8,
    ProfileTrivialMethods = 16
}
