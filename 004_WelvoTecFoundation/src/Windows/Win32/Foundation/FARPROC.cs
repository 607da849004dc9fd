using System.CodeDom.Compiler;

namespace Windows.Win32.Foundation;

/// <summary>
/// The address of an exported function, as GetProcAddress returns it.
/// </summary>
[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal readonly struct FARPROC
{
    internal readonly nint Value;

    internal FARPROC(nint value) => Value = value;

    internal bool IsNull => Value == default;
}
