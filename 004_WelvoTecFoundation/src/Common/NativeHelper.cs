/*
 * Checks whether a native DLL can be loaded and exports a named function; the library handle is
 * released when the check ends.
 */
using Windows.Win32;
using Windows.Win32.Foundation;

namespace WelvoTec.Foundation.Common;

public static class NativeHelper
{
    public static unsafe bool IsFunctionAvailable(string dllName, string functionName)
    {
        ArgumentNullException.ThrowIfNull(dllName);
        ArgumentNullException.ThrowIfNull(functionName);

        using var library = PInvoke.LoadLibrary(dllName);
        // A DLL that cannot be loaded yields false instead of an exception.
        if (library.IsInvalid)
        {
            return false;
        }

        FARPROC procedure = PInvoke.GetProcAddress(library, functionName);
        return !procedure.IsNull;
    }

}
