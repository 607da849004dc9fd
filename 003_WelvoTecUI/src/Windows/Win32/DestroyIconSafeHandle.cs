using System.Runtime.InteropServices;

using Windows.Win32.UI.WindowsAndMessaging;

namespace Windows.Win32;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.238+3a17ab07ea.RR")]
internal class DestroyIconSafeHandle : global::System.Runtime.InteropServices.SafeHandle
{
    /// <summary>
    /// Minus one is the sentinel the base class starts with; IsInvalid also rejects zero, so a
    /// handle of either value is never passed to DestroyIcon.
    /// </summary>
    private static readonly nint INVALID_HANDLE_VALUE = new((nint)(-1));

    internal DestroyIconSafeHandle()
        : base(INVALID_HANDLE_VALUE, ownsHandle: true)
    {
    }

    /// <summary>
    /// Creates a <see cref="SafeHandle"/> class from a preexisting handle.
    /// </summary>
    internal DestroyIconSafeHandle(nint preexistingHandle, bool ownsHandle = true)
        : base(INVALID_HANDLE_VALUE, ownsHandle)
    {
        // With ownsHandle true, the wrapped icon is destroyed when this object is disposed or
        // finalized, so callers must not destroy it themselves.
        SetHandle(preexistingHandle);
    }

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the handle value is invalid.
    /// </summary>
    /// <value>
    /// <see langword="true"/> if the handle is not valid; otherwise, <see langword="false"/>.
    /// </value>
    public override bool IsInvalid => handle.ToInt64() == -1 || handle.ToInt64() == 0;

    /// <inheritdoc/>
    protected override bool ReleaseHandle()
    => (bool)PInvoke.DestroyIcon((HICON)handle);
}
