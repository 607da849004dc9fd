using System.CodeDom.Compiler;

namespace Windows.Win32.System.Threading;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
[Flags]
internal enum PROCESS_ACCESS_RIGHTS : uint
{
    PROCESS_QUERY_LIMITED_INFORMATION = 0x00001000,
}
