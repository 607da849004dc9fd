using System.Runtime.InteropServices;

namespace Windows.Win32;

/// <summary>
/// The power scheme functions that the trigger service calls, declared as the CsWin32 generator
/// declares them (a null root power key means the default). Each returns a Win32 error code.
/// </summary>
internal static partial class PInvoke
{
    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerGetActiveScheme(nint UserRootPowerKey, Guid** ActivePolicyGuid);

    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerSetActiveScheme(nint UserRootPowerKey, Guid* SchemeGuid);

    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerReadACValueIndex(nint RootPowerKey, Guid* SchemeGuid, Guid* SubGroupOfPowerSettingsGuid, Guid* PowerSettingGuid, uint* AcValueIndex);

    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerReadDCValueIndex(nint RootPowerKey, Guid* SchemeGuid, Guid* SubGroupOfPowerSettingsGuid, Guid* PowerSettingGuid, uint* DcValueIndex);

    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerWriteACValueIndex(nint RootPowerKey, Guid* SchemeGuid, Guid* SubGroupOfPowerSettingsGuid, Guid* PowerSettingGuid, uint AcValueIndex);

    [DllImport("POWRPROF.dll", ExactSpelling = true)]
    internal static extern unsafe uint PowerWriteDCValueIndex(nint RootPowerKey, Guid* SchemeGuid, Guid* SubGroupOfPowerSettingsGuid, Guid* PowerSettingGuid, uint DcValueIndex);

    [DllImport("KERNEL32.dll", ExactSpelling = true, SetLastError = true)]
    internal static extern nint LocalFree(nint hMem);
}
