// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served).
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Windows.Win32;

/// <summary>
/// Represents a Win32 handle that can be closed with FreeLibrary.
/// </summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal class FreeLibrarySafeHandle : SafeHandle
{
    private static readonly nint INVALID_HANDLE_VALUE = new((nint)(-1));

    internal FreeLibrarySafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    internal FreeLibrarySafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        SetHandle(preexistingHandle);
    }

    public override bool IsInvalid => handle.ToInt64() == -1 || handle.ToInt64() == 0;

    protected override bool ReleaseHandle() => PInvoke.FreeLibrary(handle);
}
