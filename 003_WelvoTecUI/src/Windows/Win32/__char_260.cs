// Hand-written in place of the Microsoft.Windows.CsWin32 source generator's output (not served).
using System.CodeDom.Compiler;

namespace Windows.Win32;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
internal unsafe struct __char_260
{
    internal const int Length = 260;

    internal fixed char Value[260];
}
