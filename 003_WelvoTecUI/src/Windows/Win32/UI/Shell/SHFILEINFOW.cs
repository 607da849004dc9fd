using System.CodeDom.Compiler;
using System.Runtime.InteropServices;

namespace Windows.Win32.UI.Shell;

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
[StructLayout(LayoutKind.Sequential, Pack = 1)]
internal struct SHFILEINFOW
{
    internal Windows.Win32.UI.WindowsAndMessaging.HICON hIcon;
    internal int iIcon;
    internal uint dwAttributes;
    internal __char_260 szDisplayName;
    internal __char_80 szTypeName;
}

[GeneratedCode("Microsoft.Windows.CsWin32", "0.3.296+7db75b4971.RR")]
[Flags]
internal enum SHGFI_FLAGS : uint
{
    SHGFI_ADDOVERLAYS = 0x20,
    SHGFI_ATTR_SPECIFIED = 0x20000,
    SHGFI_ATTRIBUTES = 0x800,
    SHGFI_DISPLAYNAME = 0x200,
    SHGFI_EXETYPE = 0x2000,
    SHGFI_ICON = 0x100,
    SHGFI_ICONLOCATION = 0x1000,
    SHGFI_LARGEICON = 0x0,
    SHGFI_LINKOVERLAY = 0x8000,
    SHGFI_OPENICON = 0x2,
    SHGFI_OVERLAYINDEX = 0x40,
    SHGFI_PIDL = 0x8,
    SHGFI_SELECTED = 0x10000,
    SHGFI_SHELLICONSIZE = 0x4,
    SHGFI_SMALLICON = 0x1,
    SHGFI_SYSICONINDEX = 0x4000,
    SHGFI_TYPENAME = 0x400,
    SHGFI_USEFILEATTRIBUTES = 0x10
}
