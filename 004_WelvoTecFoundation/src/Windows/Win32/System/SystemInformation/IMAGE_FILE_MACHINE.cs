using System.CodeDom.Compiler;

namespace Windows.Win32.System.SystemInformation;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.275+02bc0c298e.RR")]
internal enum IMAGE_FILE_MACHINE : ushort
{
}
