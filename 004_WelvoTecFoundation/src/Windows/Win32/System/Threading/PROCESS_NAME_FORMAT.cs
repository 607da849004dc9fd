using System.CodeDom.Compiler;

namespace Windows.Win32.System.Threading;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal enum PROCESS_NAME_FORMAT : uint
{
    PROCESS_NAME_WIN32 = 0,
    PROCESS_NAME_NATIVE = 1,
}
