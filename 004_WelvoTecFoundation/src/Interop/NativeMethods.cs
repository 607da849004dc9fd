using System.Runtime.Intrinsics.X86;

namespace WelvoTec.Interop;

/// <summary>
/// Native checks of the machine and the current process that the sessions and the trigger manager
/// need.
/// </summary>
public static class NativeMethods
{
    /// <summary>
    /// Tells whether the timestamp counter runs at a constant rate whatever the processor speed:
    /// on x86 the CPUID flag "invariant TSC" (leaf 0x80000007, EDX bit 8); the Arm64 system
    /// counter runs at a fixed frequency by design.
    /// </summary>
    public static bool IsInvariantTSCSupported()
    {
        if (X86Base.IsSupported)
        {
            // The highest extended leaf must reach 0x80000007 before that leaf can be read.
            if ((uint)X86Base.CpuId(unchecked((int)0x80000000), 0).Eax < 0x80000007)
            {
                return false;
            }

            return (X86Base.CpuId(unchecked((int)0x80000007), 0).Edx & (1 << 8)) != 0;
        }

        return System.Runtime.Intrinsics.Arm.ArmBase.Arm64.IsSupported;
    }

    /// <summary>
    /// Tells whether the current process runs elevated (on Windows an elevated token, elsewhere
    /// root).
    /// </summary>
    public static bool IsProcessElevated()
    {
        return Environment.IsPrivilegedProcess;
    }
}
