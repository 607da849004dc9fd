/*
 * Returns the registered DLL path of the Profiler Core for one of two callback class ids. It reads
 * the InprocServer32 default value under HKEY_CLASSES_ROOT in the 32- or 64-bit registry view, and
 * throws when the component is not registered.
 */
using Microsoft.Win32;

namespace WelvoTec.Foundation.Session;

internal static class ProfilerCore
{
    public static Guid TracingCallbackGuid { get; } = new Guid("4b63e709-7c46-4a3d-bdbf-3e69e8a4fbf2");

    public static Guid SamplingCallbackGuid { get; } = new Guid("2aa5c76d-f2c4-4218-b855-d13457f4de1a");
    public static string GetDllPath(Guid callback, bool is64Bit)
    {
        // On a 32-bit OS a Registry64 request is served from the 32-bit view, so without this
        // check the 32-bit path would come back silently.
        if (is64Bit && !Environment.Is64BitOperatingSystem)
            throw new ArgumentException("Cannot retrieve the 64-bit Profiler Core path on a 32-bit operating system.", nameof(is64Bit));

        using (var classesRootKey = RegistryKey.OpenBaseKey(RegistryHive.ClassesRoot, is64Bit ? RegistryView.Registry64 : RegistryView.Registry32))
        {
            // The "B" format puts the Guid in braces, the form CLSID subkey names use.
            using (var key = classesRootKey.OpenSubKey($@"CLSID\{callback:B}\InprocServer32"))
            {
                // GetValue(null) reads the key's default value; a missing key and a missing or
                // non-string value both count as not registered.
                var path = key?.GetValue(null) as string;
                if (path == null)
                    throw new InvalidOperationException("Profiler Core is not registered.");

                return path;
            }
        }
    }
}
